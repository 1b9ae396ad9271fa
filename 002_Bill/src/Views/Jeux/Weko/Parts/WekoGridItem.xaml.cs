/*
 * Draws one selectable number whose circle color and enabled state follow from IsSelected and
 * IsActive; a tap toggles selection and reports the number to the parent grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Weko.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WekoGridItem : Grid
    {
        private bool _isActive = true;

        public bool IsSelected { get; set; }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                UpdateViewState();
            }
        }

        public Command TapCommand => new Command(ItemTapped);

        public int Number
        {
            // Parses the label text, so it only yields a number once the setter has run.
            get => int.Parse(Label.Text);
            set
            {
                Label.Text = value.ToString();
                // Makes the item its own binding context so bindings on it resolve to its
                // properties.
                BindingContext = this;
                UpdateViewState();
            }
        }
        public WekoGridItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs the item to be a direct child of a WekoGrid. Selection flips before the grid is
        /// told, so if the grid deactivates all items this one already counts as selected and stays
        /// enabled.
        /// </summary>
        private void ItemTapped()
        {
            if (!IsEnabled)
            {
                return;
            }
            IsSelected = !IsSelected;

            if (IsSelected)
            {
                ((WekoGrid)Parent).AddNumber(Number);
            }
            else
            {
                ((WekoGrid)Parent).RemoveNumber(Number);
            }
            UpdateViewState();
        }

        private void UpdateViewState()
        {
            if (IsSelected)
            {
                Circle.BackgroundColor = (Color)Styles.WekoStyles.Current["WekoColor"];
            }
            else
            {
                var colorKey = IsActive ? "ColorNumberItem" : "ColorNumberDisabled";
                Circle.BackgroundColor = (Color)Styles.WekoStyles.Current[colorKey];
            }

            // A selected item stays enabled even when inactive, so it can be tapped to free a
            // slot.
            IsEnabled = IsActive || IsSelected;
        }
    }
}
