/*
 * A grid item view whose ExtraContent setter places a given view in the third row of the
 * XAML-built GridRoot, spanning four columns.
 */
using System.Diagnostics.CodeAnalysis;
using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection.Parts
{
    public partial class MaSelectionItemView : Grid
    {
        private View _extraContent;

        public View ExtraContent
        {
            get => _extraContent;
            set
            {
                _extraContent = value;
                // Setting null only clears the field.
                if (_extraContent != null)
                {
                    SetRow(_extraContent, 2);
                    SetColumnSpan(_extraContent, 4);

                    GridRoot.Children.Add(_extraContent);
                }
            }
        }

        public MaSelectionItemView()
        {
            // Builds GridRoot, which the ExtraContent setter needs.
            InitializeComponent();
        }
    }
}
