/*
 * Stores each new instance as Current, the dictionary that the Weko parts read their colours from.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko.Styles
{
	public partial class WekoStyles : ResourceDictionary
	{
		internal static WekoStyles Current { get; private set; }

		public WekoStyles ()
		{
			InitializeComponent();

			Current = this;
		}
	}
}
