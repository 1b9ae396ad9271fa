/*
 * Re-raises the pan container's vertical-swipe, pan-completed and pan-running events as bulletin
 * events, passing the original sender and arguments through unchanged.
 */
using System;
using Bill.Controls.Containers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Game
{
    public partial class TombolaBulletinView : PanContainer
    {
        public event EventHandler<PanEventArgs> BulletinPanCompleted;
        public event EventHandler<PanEventArgs> BulletinPanRunning;
        public event EventHandler BulletinPanVerticalSwipeDone;

        public TombolaBulletinView()
        {
            InitializeComponent();

            // Forwarding is wired once per instance; the null-conditional invoke drops the event
            // when no listener is attached.
            VerticalSwipeDone += (sender, args) => BulletinPanVerticalSwipeDone?.Invoke(sender, args);
            PannedCompleted += (sender, args) => BulletinPanCompleted?.Invoke(sender, args);
            PannedRunning += (sender, args) => BulletinPanRunning?.Invoke(sender, args);
        }
    }
}
