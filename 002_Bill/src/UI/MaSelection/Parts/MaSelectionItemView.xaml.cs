/*
 * Xamarin.Forms grid item view built from compiled XAML; assigning ExtraContent places that view
 * in row 2, spanning four columns, inside GridRoot.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaSelectionItemView : Grid
    {
        private View _extraContent;
        
        public View ExtraContent
        {
            get => _extraContent;
            set
            {
                _extraContent = value;
                if (_extraContent == null)
                    return;
                // Row and column span are attached properties, so they are set on the view before
                // it joins GridRoot.
                SetRow(_extraContent, 2);
                SetColumnSpan(_extraContent, 4);
                GridRoot. Children.Add(_extraContent);
            }
        }
        
        public MaSelectionItemView()
        {
            InitializeComponent();
        }
    }
}
