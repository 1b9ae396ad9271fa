/*
 * Provides a numbered grid cell that toggles its own selection on tap, tells its parent WekoGrid,
 * and recolors itself from the Weko styles.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko.Parts
{
	public partial class WekoGridItem : Grid
	{
		bool _isActive = true;

		public bool IsSelected { get; set; }

		public bool IsActive
		{
			get => _isActive;
			set
			{
				_isActive = value;
				UpdateViewState();
			}
		}
		/// <summary>
		/// Builds a new Command on each read.
		/// </summary>
		public Command TapCommand => new Command(ItemTapped);

		public int Number
		{
			// Reads the number back from the label text, so it depends on the setter having run
			// first.
			get => int.Parse(Label.Text);

			set
			{
				Label.Text = value.ToString();
				// Makes the item its own binding context so that its XAML bindings, such as
				// TapCommand, resolve against it.
				BindingContext = this;
				UpdateViewState();
			}
		}

		public WekoGridItem()
		{
			InitializeComponent();
		}

		void ItemTapped()
		{
			if (!IsEnabled) { return; }

			IsSelected = !IsSelected;

			if (IsSelected)
			{
				((WekoGrid)Parent).AddNumber(Number);
			}
			else
			{
				((WekoGrid)Parent).RemoveNumber(Number);
			}

			UpdateViewState();
		}

		void UpdateViewState()
		{
			if (IsSelected)
			{
				Circle.BackgroundColor = (Color)(Styles.WekoStyles.Current["WekoColor"]);
			}
			else
			{
				var color = IsActive ? (Color)(Styles.WekoStyles.Current["ColorNumberItem"]) : (Color)(Styles.WekoStyles.Current["ColorNumberDisabled"]);
				Circle.BackgroundColor = color;
			}

			// Keeps a selected item enabled while the others are inactive, so it can still be
			// deselected.
			IsEnabled = IsActive || IsSelected;
		}
	}
}
