using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Bill.Controls.Navigation;
using Bill.Interfaces.Services;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.Resources;
using Bill.Utils.Extensions;
using Xamarin.Forms.Xaml;
using Bill.Services;
using Bill.Business.Services.Jeux.TombolaJeu;
using System;

namespace Bill.Views.Jeux.Tombola.Result
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TombolaShowResultView : ContentPageBase
	{
		/// <summary>
		/// Static, so every instance of this page shares one stream; exposing it only as
		/// IObservable keeps subscribers from pushing values into it.
		/// </summary>
		static Subject<Unit> _onCurrentActiveJeuChangeSubject = new Subject<Unit>();
		public static IObservable<Unit> OnCurrentActiveJeuChange => _onCurrentActiveJeuChangeSubject;
		public TombolaShowResultView()
		{
		}

		

	}
}
