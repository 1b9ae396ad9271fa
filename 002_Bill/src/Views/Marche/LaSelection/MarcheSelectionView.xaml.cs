/*
 * Scrolls the collection view to a requested category once both the category list and the rendered
 * view are ready. The view model raises an event carrying a category id; the handler finds the
 * matching category in ProductList and scrolls at once if the collection has already rendered,
 * otherwise it stores the category as a pending target. The rendered handler later uses and clears
 * that pending target, so whichever of the two events arrives last performs the scroll.
 */
using System.Linq;
using Bill.Business.Resources;
using Bill.ViewModels.Marche.Item;
using Bill.ViewModels.Marche.LaSelection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Marche.LaSelection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcheSelectionView
    {
        /// <summary>
        /// Set on the first render and never reset, so the item-source handler can tell whether
        /// scrolling right away can succeed.
        /// </summary>
        private bool _collectionIsRendered;
        MarcheCategorieItemViewModel _marcheSelectionCategoryToScroll;

        public MarcheSelectionView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (!(BindingContext is MarcheSelectionViewModel marketSelectionViewModel))
                return;
            
            // Removing the handler before adding it keeps a repeated binding of the same view
            // model from subscribing twice and scrolling twice.
            marketSelectionViewModel.OnItemSourceSet -= ViewModel_OnItemSourceSet;
            marketSelectionViewModel.OnItemSourceSet += ViewModel_OnItemSourceSet;
        }

        private void MarcheSelectionCollectionViewRendered(object sender, System.EventArgs e)
        {
            if (!(BindingContext is MarcheSelectionViewModel marketSelectionViewModel))
                return;
            
            if (!_collectionIsRendered)
            {
                _collectionIsRendered = true;
            }
            
            if (_marcheSelectionCategoryToScroll == null)
                return;
            
            MarcheSelectionCollectionView.ScrollTo(_marcheSelectionCategoryToScroll, null, ScrollToPosition.Start, true);
            // Clearing the target makes later render events skip the scroll, so it happens only
            // once per request.
            _marcheSelectionCategoryToScroll = null;
        }

        private void ViewModel_OnItemSourceSet(object sender, int categoryId)
        {
            if (!(BindingContext is MarcheSelectionViewModel marketSelectionViewModel))
                return;

            // Stays null when ProductList is null or no category has that id, for example id 7
            // with no matching Id, and then no scroll happens.
            _marcheSelectionCategoryToScroll = marketSelectionViewModel.ProductList?.OfType<MarcheCategorieItemViewModel>()
                .FirstOrDefault(marcheSelectionCategory => marcheSelectionCategory.Id == categoryId);

            if (!_collectionIsRendered || _marcheSelectionCategoryToScroll == null)
                return;
            
            MarcheSelectionCollectionView.ScrollTo(_marcheSelectionCategoryToScroll, null, ScrollToPosition.Start, true);
            _marcheSelectionCategoryToScroll = null;
        }
    }
}
