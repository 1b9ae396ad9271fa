using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.Core.Messages.Msg;
using Bill.UI.Coupons.Tabs;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Coupons
{
    /// <summary>
    /// "My vouchers" (tab "bons"), over CouponsViewModel: the two lists the code has (CouponsTabAddView: coupons to
    /// add, CouponsTabOnCardView: coupons on the card), one shown at a time, chosen by two buttons, and the coupons'
    /// onboarding (CouponsOnBoarding) while the view model shows it. Opens on the card's coupons when the view model
    /// says there are some (NeedToDisplayCouponOnCard). The screen's own view is not in the code: this one holds the
    /// parts that are.
    /// </summary>
    public class CouponsView : TabContentView
    {
        private readonly CouponsTabAddView _addTab = new CouponsTabAddView();
        private readonly CouponsTabOnCardView _onCardTab = new CouponsTabOnCardView();
        private readonly Button _addButton;
        private readonly Button _onCardButton;

        public CouponsView()
        {
            Title = TextResources.Tuto_MesBons_TitreVue;

            _addButton = new Button { Text = "À ajouter", Command = new Command(() => ShowOnCard(false)) };
            _onCardButton = new Button { Text = "Sur ma carte", Command = new Command(() => ShowOnCard(true)) };

            var buttons = new Grid { ColumnSpacing = 0 };
            buttons.ColumnDefinitions.Add(new ColumnDefinition());
            buttons.ColumnDefinitions.Add(new ColumnDefinition());
            buttons.Children.Add(_addButton, 0, 0);
            buttons.Children.Add(_onCardButton, 1, 0);

            var onBoarding = new CouponsOnBoarding();
            onBoarding.SetBinding(IsVisibleProperty, nameof(CouponsViewModel.IsOnBoardingVisible));

            var root = new Grid { RowSpacing = 0 };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.Children.Add(buttons, 0, 0);
            root.Children.Add(_addTab, 0, 1);
            root.Children.Add(_onCardTab, 0, 1);
            root.Children.Add(onBoarding, 0, 0);
            Grid.SetRowSpan(onBoarding, 2);
            Content = root;

            ShowOnCard(false);

            Messenger.Default.Register<NeedToDisplayCouponOnCard>(this, _ =>
                Business.Utils.Helpers.ThreadHelper.InvokeOnUIThread(() => ShowOnCard(true)));
        }

        /// <summary>The list shown: the coupons on the card, or those to add.</summary>
        public bool IsOnCardShown => _onCardTab.IsVisible;

        private void ShowOnCard(bool onCard)
        {
            _onCardTab.IsVisible = onCard;
            _addTab.IsVisible = !onCard;
            _onCardButton.IsEnabled = !onCard;
            _addButton.IsEnabled = onCard;
        }
    }
}
