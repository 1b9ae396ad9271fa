using System.CodeDom.Compiler;
using Bill.Controls.Containers;
using Bill.Models.Coupons;
using Bill.UI.Coupons.Bonfire;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Coupons.Cells
{
    [XamlFilePath("UI/Coupons/Cells/CouponCell.xaml")]
    public partial class CouponCell : ViewCell
    {
        private CouponItem _currentCouponItem;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ViewCell CouponViewCell;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridRoot;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridAddingTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Image ImageAddingTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Image ImageAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Label LabelAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private SwipeableContainer SwipeableContainer;

        public static readonly BindableProperty CanAddProperty =
            BindableProperty.Create("CanAdd", typeof(bool), typeof(CouponCell));

        public bool CanAdd
        {
            get => (bool) GetValue(CanAddProperty);
            set => SetValue(CanAddProperty, value);
        }

        public Command<Coupon> AddCommand => CouponsViewModel.Current.AddCouponCommand;

        public Command<Coupon> AddCouponToMemoCommand => CouponsViewModel.Current.AddCouponToMemoCommand;

        public Command<Coupon> ShowCouponCommand => CouponsViewModel.Current.ShowCouponCommand;

        public Command<Coupon> CheckCouponCommand => CouponsViewModel.Current.CheckCouponCommand;


        public CouponCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            RestoreCell();
            var newCouponItem = BindingContext as CouponItem;
            var coupon = newCouponItem?.Coupon;
            CouponsViewModel.Current.PropertyChanged -= ScreenViewModelPropertyChanged;

            if (coupon == null)
                return;

            _currentCouponItem = newCouponItem;
            SetStateUI(newCouponItem);
            newCouponItem.PropertyChanged -= CouponPropertyChanged;
            newCouponItem.PropertyChanged += CouponPropertyChanged;
            CanAdd = !coupon.IsCouponOnCard && CouponsViewModel.Current.ActionsButtonAvailable;
            CouponsViewModel.Current.PropertyChanged += ScreenViewModelPropertyChanged;
        }

        private void ScreenViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CouponsViewModel.Current.ActionsButtonAvailable))
                CanAdd = CouponsViewModel.Current.ActionsButtonAvailable;
        }

        private void RestoreCell()
        {
            GridRoot.IsVisible = true;
            SwipeableContainer.TranslationX = 0;
            if (_currentCouponItem != null)
                _currentCouponItem.PropertyChanged -= CouponPropertyChanged;
        }

        private void CouponPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var couponItem = (CouponItem) sender;

            if (e.PropertyName == nameof(CouponItem.State))
                ThreadHelper.InvokeOnUIThread(() => SetStateUI(couponItem), false);
        }

        private void SetStateUI(CouponItem couponItem)
        {
            switch (couponItem.State)
            {
                case CouponItem.CouponState.NotAdded:
                    SwipeableContainer.IsVisible = true;
                    GridAddingTransition.IsVisible = false;
                    GridAddedTransition.IsVisible = false;
                    if (SwipeableContainer.TranslationX > 0)
                        SwipeableContainer.CompleteSwipe(SwipeableContainer.SwipeAnimation.Close, 300);
                    break;
                case CouponItem.CouponState.AddInProgress:
                    SwipeableContainer.IsVisible = false;
                    GridAddingTransition.IsVisible = true;
                    ImageAddingTransition.Rotation = 0;
                    ImageAddingTransition.RotateTo(360, 2000);
                    break;
                case CouponItem.CouponState.AddSuccesfull:
                    LabelAddedTransition.Opacity = 0;
                    ImageAddedTransition.Scale = 0;
                    GridAddedTransition.IsVisible = true;
                    LabelAddedTransition.FadeTo(1, 250);
                    ImageAddedTransition.ScaleTo(1, 250, Xamarin.Forms.Easing.BounceIn);
                    break;
                case CouponItem.CouponState.Disappearing:
                case CouponItem.CouponState.Added:
                    GridRoot.IsVisible = false;
                    break;
            }
        }
    }
}
