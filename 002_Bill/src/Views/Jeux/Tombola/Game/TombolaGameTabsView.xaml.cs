/*
 * Switches the page's tab control to its second tab whenever the bound view model raises its
 * GoToPlayEvent.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Tombola.Game;
using System;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaGameTabsView : ContentPageBase
    {
        public TombolaGameTabsView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The cast requires the binding context to be a TombolaGameTabsViewModel, and a null
            // context fails at the subscription below.
            var vm = (TombolaGameTabsViewModel)BindingContext;
            vm.GoToPlayEvent += ViewModelGoToPlayEvent;
        }

        private void ViewModelGoToPlayEvent(object sender, EventArgs e)
        {
            // Index 1 is the second tab, counting from zero.
            TabControl.SelectTab(1, true);
        }
    }
}
