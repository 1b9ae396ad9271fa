/*
 * Code-behind for a modal page whose layout lives in its XAML; it adds no logic beyond loading
 * that markup.
 */
namespace Bill.Views.ListeMemo
{
#pragma warning disable XFS301 // A valid Xamarin.Forms.Xaml.XamlCompilationOptions option must be used.
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
#pragma warning restore XFS301 // A valid Xamarin.Forms.Xaml.XamlCompilationOptions option must be used.
    public partial class ListeMemoReorderView : Bill.Controls.Navigation.ContentPageBaseModal
    {
        public ListeMemoReorderView() : base(false, false)
        {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
