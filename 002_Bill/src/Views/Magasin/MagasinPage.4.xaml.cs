using Xamarin.Forms;
using Bill.Business.Models.Magasin;
using Bill.Controls.Navigation;
using Bill.Views.Magasin.Concept;

namespace Bill.Views.Magasin
{
	public partial class MagasinPage : ContentPageBase
	{
		private Label CreateHoraireExceptionnelLabel()
		{
			Label label = new Label
			{
				VerticalOptions = LayoutOptions.Start,
				TextColor = Color.White
			};
			// Binds by property name relative to the label's BindingContext, so this label shows
			// text only when its context is a Horaire; otherwise the binding fails and the text
			// stays empty.
			label.SetBinding(Label.TextProperty, nameof(Horaire.LabelHoraireExceptionnel));
			return label;
		}

		private CarburantItemView CreateCarburantItemView()
		{
			CarburantItemView carburantItemView = new CarburantItemView
			{
				Padding = new Thickness(0d, 0d, 0d, 10d),
				WidthRequest = 320d
			};
			return carburantItemView;
		}

		private ConceptCell CreateConceptCell()
		{
			ConceptCell conceptCell = new ConceptCell
			{
				ContentPadding = new Thickness(24d, 0d)
			};
			return conceptCell;
		}
	}
}
