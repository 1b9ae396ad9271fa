/*
 * Finds the TabsControl containing this grid and, whenever that control finishes displaying a tab,
 * plays TimeAnimation for position 1 and stops it for any other position.
 */
using Bill.Controls.Navigation;
using Bill.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaGamePlayView : Grid
    {
        private TabsControl _parentTabsControl;

        public TombolaGamePlayView()
        {
            // Assigned before InitializeComponent, so Current always points at the most recently
            // constructed instance.
            Current = this;
            InitializeComponent();
        }

        public static TombolaGamePlayView Current { get; private set; }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Looked up again on every property change, since the containing TabsControl may only
            // exist once the view is attached.
            _parentTabsControl = this.GetContainingView<TabsControl>();
            if (_parentTabsControl == null) return;
            // Unsubscribing first keeps a single handler even though this runs on each property
            // change.
            _parentTabsControl.OnViewDisplayCompleted -= ParentTabsControlOnViewDisplayCompleted;
            _parentTabsControl.OnViewDisplayCompleted += ParentTabsControlOnViewDisplayCompleted;
        }

        private void ParentTabsControlOnViewDisplayCompleted(object sender, int position)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                if (position == 1)
                    TimeAnimation.Play();
                else TimeAnimation.IsPlaying = false;
            });
        }
    }
}
