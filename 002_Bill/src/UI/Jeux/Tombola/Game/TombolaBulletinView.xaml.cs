/*
 * Republishes the pan container's vertical swipe, pan-completed and pan-running events as its own
 * bulletin events, passing the sender and arguments through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Bill.Models;
using Bill.Controls.Containers;
using Bill.Models.Jeux;
namespace Bill.UI.Jeux.Tombola.Game {
	public partial class TombolaBulletinView : PanContainer {
		public TombolaBulletinView () {
			InitializeComponent ();

			// The null-conditional invoke means a gesture with no bulletin subscriber simply does
			// nothing.
			VerticalSwipeDone += (sender, args) => BulletinPanVerticalSwipeDone?.Invoke (sender, args);
			PannedCompleted += (sender, args) => BulletinPanCompleted?.Invoke (sender, args);
			PannedRunning += (sender, args) => BulletinPanRunning?.Invoke (sender, args);
		}

		public event EventHandler<PanEventArgs> BulletinPanCompleted;

		public event EventHandler<PanEventArgs> BulletinPanRunning;

		/// <summary>
		/// Plain EventHandler, so vertical-swipe subscribers receive no PanEventArgs.
		/// </summary>
		public event EventHandler BulletinPanVerticalSwipeDone;
	}
}
