using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    /// <summary>
    /// This is the GrattageListPage class.
    /// </summary>
    public partial class GrattageListPage : ContentPageBase
    {
        #region Fields
        private GrattageListViewModel _viewmodel; 
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GrattageListPage()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so a BindingContext set from XAML is not
            // caught here.
            BindingContextChanged += GrattageListView_BindingContextChanged;
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Gère le changement de valeur du binding context pour récupérer le view model de la page
        /// </summary>
        private void GrattageListView_BindingContextChanged(object sender, EventArgs e)
        {
            // The hard cast throws InvalidCastException if any other type is assigned. A null
            // BindingContext leaves _viewmodel null until a view model is set.
            _viewmodel = (GrattageListViewModel)BindingContext;
        }
        /// <summary>
        /// Gère le changement de valeur de ExpendedContentIsHidden pour le calcul du sous-titre de la page en fonction de l'état du block repliable
        /// </summary>
        private void CollapsibleControl_ExpendedContentIsHiddenChanged(object sender, bool contentIsHidden)
        {
            // Folded shows the unplayed count before the resource text, for example 3 and the
            // text. Unfolded shows the current store name. _viewmodel must be set before the first
            // toggle, or this throws.
            if (contentIsHidden)
                SubTitle = _viewmodel.CountUnplayedCard + " " + TextResources.Jeux_Grattage_SousTitreReduit;
            else
                SubTitle = AppContext.Context.CurrentMagasin.Name;
        }
        #endregion
    }
}
