/*
 * Defines a modal page that loads its XAML layout, and a template selector that gives each item
 * one of three data templates. The choice depends on the item's bottom-left and bottom-right
 * flags.
 */
using Bill.Business.Resources;
using System.Diagnostics.CodeAnalysis;
using Bill.Business.Models.Prospectus.Catalogue;
using Bill.Controls.Navigation;
using Bill.ViewModels.Prospectus.Catalogue;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Prospectus.Catalogue
{
    public partial class ErrataReaderPage : ContentPageBaseModal
    {
        public ErrataReaderPage() : base(false, false)
        {
            InitializeComponent();
        }
    }

    public class ProspectusDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ProspectusDataTemplate { get; set; }
        public DataTemplate ProspectusBottomLeftDataTemplate { get; set; }
        public DataTemplate ProspectusBottomRightDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The direct cast throws if the item is not a ProspectusItemViewModel. A null item
            // fails on the flag read below.
            var Item = (ProspectusItemViewModel)item;
            // Bottom-left is checked first, so an item with both flags set gets the bottom-left
            // template. An item with neither flag falls through to the default template.
            if (Item.IsBottomLeft)
                return ProspectusBottomLeftDataTemplate;
            else if (Item.IsBottomRight)
                return ProspectusBottomRightDataTemplate;
            return ProspectusDataTemplate;
        }
    }
}
