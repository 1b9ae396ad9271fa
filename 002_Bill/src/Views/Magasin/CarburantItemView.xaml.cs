/*
 * Builds a StackLayout item view from compiled XAML and exposes one nullable boolean bindable
 * property, IsDetailPage, whose change callback writes each new value back through the property
 * wrapper.
 */
using Bill.Business.Resources;
using Bill.ViewModels.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarburantItemView : StackLayout
    {
        /// <summary>
        /// The default is null, so IsDetailPage stays unset until a binding or caller supplies a
        /// value.
        /// </summary>
        public static readonly BindableProperty IsDetailPageProperty =
BindableProperty.Create(nameof(IsDetailPage), typeof(bool), typeof(CarburantItemView), null,
defaultBindingMode: BindingMode.OneWay, propertyChanged: IsDetailPageChanged);

        #region Constructor

        public CarburantItemView()
        {
            // Builds the children declared in the XAML.
            InitializeComponent();
        }

        #endregion
       
        #region Binding

        public bool? IsDetailPage
        {
            get { return (bool?)GetValue(IsDetailPageProperty); }
            set { SetValue(IsDetailPageProperty, value); }
        }

       
        /// <summary>
        /// The as-cast turns any non-boolean new value into null instead of throwing.
        /// </summary>
        private static void IsDetailPageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CarburantItemView)bindable).IsDetailPage = newValue as bool?;
        }

        #endregion
    }
}
