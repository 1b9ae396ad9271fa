using Bill.Controls.AR;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.Services.Navigation;
using Bill.ViewModels.Marche.Item;
using Bill.Views.Home;
using Bill.Views.Printable;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Marche {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcheDetailView : ContentPageBase {
        private DataTemplate CreateLabelItemTemplate() {
            // The factory runs once per rendered item, so each logo gets its own image and tap
            // recognizer. The item's BindingContext is its label view model, not the page's.
            return new DataTemplate(() => {
                var image = new WebImage {
                    WidthRequest = 55d,
                    HeightRequest = 55d
                };
                image.SetBinding(CachedImage.SourceProperty, nameof(MarcheLabelItemViewModel.Logo));
                image.SetValue(CachedImage.AspectProperty, Aspect.AspectFit);

                var tap = new TapGestureRecognizer();
                // Bound through the page (source: this) so the command comes from the page's view
                // model while each item stays bound to its label.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowLabelDetailCommand", source: this));
                // "." passes the tapped label view model itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                image.GestureRecognizers.Add(tap);

                return image;
            });
        }
    }
}
