using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.ListeMemo
{
	[XamlFilePath("Views/ListeMemo/ListeMemoView.xaml")]
	public partial class ListeMemoView : ContentPageBase
	{
		/// <summary>
		/// Holds the entry with keyboard focus, or null when none does.
		/// </summary>
		Entry _focusedEntry = null;
		public ListeMemoView()
		{
			InitializeComponent();
		}

		private void MemoEntryFocused(object sender, FocusEventArgs e)
		{
			_focusedEntry = (Entry)sender;
		}

		private void MemoEntryUnfocused(object sender, FocusEventArgs e)
		{
			_focusedEntry = null;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Unfocusing raises the Unfocused handler, which clears the field. If no entry holds
			// focus, the null check makes this a no-op.
			_focusedEntry?.Unfocus();
		}
	}
}
