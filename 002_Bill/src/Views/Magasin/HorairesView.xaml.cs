/*
 * A Xamarin.Forms content view that builds its compiled XAML layout and exposes a bindable
 * Horaires sequence.
 */
using Bill.Business.Models.Magasin;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HorairesView : ContentView
	{
        /// <summary>
        /// Values flow one-way from the bound source into the view; with no binding, the property
        /// starts as an empty list.
        /// </summary>
        public static readonly BindableProperty HorairesProperty =
            BindableProperty.Create(nameof(Horaires), typeof(IEnumerable<Horaire>), typeof(HorairesView), new List<Horaire>(),
                defaultBindingMode: BindingMode.OneWay);

        public IEnumerable<Horaire> Horaires
        {
            get => (IEnumerable<Horaire>)this.GetValue(HorairesProperty);
            set => this.SetValue(HorairesProperty, value);
        }

        public HorairesView()
        {
            // Creates the XAML-declared children, so they exist only after this call.
            this.InitializeComponent();
        }
    }
}
