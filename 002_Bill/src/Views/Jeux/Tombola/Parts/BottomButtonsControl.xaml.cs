/*
 * Shows a pair of buttons for one tombola game item in a list and sends taps to the list view
 * model's commands, passing the bound item. The commands are read from
 * TombolaListViewModel.Current on each access, so they follow whichever list view model is current
 * at tap time. When the binding context becomes a game item, the primary button's label is picked
 * from the game's state and counts, then copied to the VoiceOver property.
 */
using System;
using System.Linq;
using Bill.AttachedProperties;
using static Bill.Business.Models.Jeux.TombolaGame;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Bill.ViewModels.Jeux.Tombola;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomButtonsControl : Grid
    {
        public Command<TombolaGameItemViewModel> SecondaryButtonCommand => TombolaListViewModel.Current.GotoMentionsCommand;

        public CommandAsync<TombolaGameItemViewModel> PrimaryButtonCommand => TombolaListViewModel.Current.GotoGameCommand;


        /// <summary>
        /// Does nothing unless the binding context is a game item; that item is the command
        /// argument.
        /// </summary>
        private void SecondaryButtonTapped(object sender, EventArgs e)
        {
            if (SecondaryButtonCommand != null &&
                BindingContext is TombolaGameItemViewModel tombolaGameViewModel)
            {
                SecondaryButtonCommand.Execute(tombolaGameViewModel);
            }
        }

        private void PrimaryButtonTapped(object sender, EventArgs e)
        {
            if (PrimaryButtonCommand != null &&
                BindingContext is TombolaGameItemViewModel tombolaGameViewModel)
            {
                // The returned task goes to FireAndForget rather than being awaited, so the event
                // handler stays synchronous.
                PrimaryButtonCommand.ExecuteAsync(tombolaGameViewModel).FireAndForget();
            }
        }

        public BottomButtonsControl()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other context, including null, leaves the current button text as it is.
            if (BindingContext is not TombolaGameItemViewModel viewModel)
            {
                return;
            }

            switch (viewModel.Status)
            {
                case TombolaState.EnCoursAvecBulletin:
                    // Only exactly one bulletin gets the singular text; any other count, zero
                    // included, is formatted into the plural text, e.g. 3 gives the text with 3.
                    if (viewModel.UnplayedBulletins.Count == 1)
                    {
                        PrincipalButton.Text = TextResources.Tombola_JeuxListe_EnCoursBoutonSeul;
                    }
                    else
                    {
                        PrincipalButton.Text = string.Format(TextResources.Tombola_JeuxListe_EnCoursBouton, viewModel.UnplayedBulletins.Count);
                    }

                    break;

                case TombolaState.FiniResultatNonDecouvert:
                    PrincipalButton.Text = TextResources.Tombola_JeuxListe_FiniResultatInconnuBouton;
                    break;

                case TombolaState.FiniGagnantAttenteRecuperationLot:

                    // Counts prizes won but not yet taken; 0 or 1 gives the singular text, 2 or
                    // more the plural one.
                    if (viewModel.Prizes.Count(prize => prize.HadWon && !prize.HadTake) > 1)
                    {
                        PrincipalButton.Text = TextResources.Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBoutonPluriel;
                    }
                    else
                    {
                        PrincipalButton.Text = TextResources.Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBouton;
                    }

                    break;

                case TombolaState.EnCoursSansBulletin:

                    // More than one challenge gives the plural wording; zero or one gives the
                    // singular.
                    if (viewModel.Challenges.Count > 1)
                    {
                        PrincipalButton.Text = TextResources.Tombola_JeuxListe_EnCoursNonJouerBouton;
                    }
                    else
                    {
                        PrincipalButton.Text = TextResources.Tombola_JeuxListe_EnCoursNonJouerBoutonSingulier;
                    }

                    break;

                case TombolaState.FiniResultatDecouvert:
                    PrincipalButton.Text = TextResources.Tombola_JeuxListe_FiniResultatConnuBouton;
                    break;

                case TombolaState.FiniNonJouer:
                    PrincipalButton.Text = TextResources.Tombola_JeuxListe_FiniNonJouerBouton;
                    break;
                // Unlisted states keep the previous text, which is still copied for VoiceOver
                // below.
                default:
                    break;
            }

            // Keeps the screen-reader label equal to the visible text for every game-item context.
            PrincipalButton.SetValue(AccessibilityProperty.VoiceOverProperty, PrincipalButton.Text);
        }
    }
}
