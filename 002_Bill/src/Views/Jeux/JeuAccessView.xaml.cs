/*
 * Frame view whose click handler passes its bound JeuAccessItemViewModel to
 * JeuxAccessManager.GoToGame.
 */
using System;
using Bill.Business.Models.Jeux;
using Bill.ViewModels.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux;

public partial class JeuAccessView : Frame
{
	public JeuAccessView()
	{
		this.InitializeComponent();
	}

	private void GoToGameClicked(object sender, EventArgs e)
	{
		// The cast throws if BindingContext holds another type; a null context is passed on as
		// null.
		JeuxAccessManager.GoToGame((JeuAccessItemViewModel)base.BindingContext);
	}
}
