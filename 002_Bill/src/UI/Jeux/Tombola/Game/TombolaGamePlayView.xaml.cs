/*
 * Plays or stops this Grid's TimeAnimation according to which tab of its enclosing TabsControl has
 * finished displaying. On each property change the view looks up that TabsControl and subscribes
 * to its display-completed event, and the handler plays the animation only at position 1.
 */
using Bill.Controls.Navigation;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Game
{
    public partial class TombolaGamePlayView : Grid
    {
        #region Private and Protected members

        TabsControl _parentTabsControl = null;

        #endregion Private and Protected members

        #region Properties

        public static TombolaGamePlayView Current { get; private set; }

        #endregion Properties

        #region Methods

        public TombolaGamePlayView()
        {
            // Assigned before InitializeComponent, so Current already refers to this instance
            // while its XAML loads.
            Current = this;
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A null result means no TabsControl ancestor has been found yet, so nothing is
            // subscribed.
            _parentTabsControl = this.GetContainingView<TabsControl>();

            if (_parentTabsControl == null)
            {
                return;
            }

            // Removing before adding keeps a single subscription, because OnPropertyChanged runs
            // many times.
            _parentTabsControl.OnViewDisplayCompleted -= ParentTabsControlOnViewDisplayCompleted;
            _parentTabsControl.OnViewDisplayCompleted += ParentTabsControlOnViewDisplayCompleted;
        }

        void ParentTabsControlOnViewDisplayCompleted(object sender, int position)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                if(position == 1)
                {
                    TimeAnimation.Play();
                } else
                {
                    TimeAnimation.IsPlaying = false;
                }
            });
        }
        #endregion
    }
}
