namespace Bill.Views.PriseRendezVous.PrestationsCategories
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Permet d'afficher chaque categorie de prestations
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrestationCategoryCell : Grid
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public PrestationCategoryCell()
        {
            // Builds the compiled XAML row; the transparent Button declared last overlays the
            // whole row so any tap runs SelectCategoryCommand.
            this.InitializeComponent();
        }
    }
}
