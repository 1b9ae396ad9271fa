/*
 * Popup page that, while shown, listens on the default messenger for a "GrattageDone" string and
 * then fades out its scratch control.
 */
using System;
using Bill.Business.Utils.Helpers;
using Bill.Controls.Navigation;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class GrattageView : PopupPageBase
  {
    public GrattageView()
    {
      InitializeComponent();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      Messenger.Default.Register<string>(this, (msg) =>
      {
        if (msg == "GrattageDone")
        {
          // The helper runs the fade to zero opacity on the UI thread, whichever thread sent the
          // message.
          ThreadHelper.InvokeOnUIThread(async () => { await ScratchControl.FadeTo(0); });
        }
      });
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      // This pairs with the registration in OnAppearing, so a hidden page stops reacting to
      // messages.
      Messenger.Default.Unregister(this);
    }
  }
}
