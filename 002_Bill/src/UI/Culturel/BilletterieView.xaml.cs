using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;


namespace Bill.UI.Culturel
{
    /// <summary>
    /// Vue <see cref="TabContentView"/> permettant à l'utilisateur de pouvoir
    /// accéder à la page de la billetterie.
    /// </summary>
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class BilletterieView : Controls.Navigation.TabContentView
    {
        #region Constructeurs

        /// <summary>
        /// Constructeur de la vue <see cref="BilletterieView"/>.
        /// </summary>
        public BilletterieView()
        {
            // On initialise les composants permettant d'afficher la vue en XML.
            this.InitializeComponent();
        }

        #endregion


        #region Méthodes privées

        /// <summary>
        /// Exécute la commande de fin de chargement du view model lorsque le web view a terminé sa navigation.
        /// </summary>
        /// <param name="sender">L'élément qui a levé l'événement.</param>
        /// <param name="e">Les arguments de l'événement.</param>
        private void Handle_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // The binding context must be a BilletterieViewModel, as the XAML's x:DataType
            // declares; any other type throws on this cast, and a null context fails on the next
            // line.
            BilletterieViewModel viewModel = (BilletterieViewModel)this.BindingContext;
            // Navigated fires after every navigation, failed ones included, since e.Result is not
            // checked.
            if (viewModel.PageLoadedCommand.CanExecute(sender))
            {
                viewModel.PageLoadedCommand.Execute(sender);
            }
        }

        #endregion

    }

}
