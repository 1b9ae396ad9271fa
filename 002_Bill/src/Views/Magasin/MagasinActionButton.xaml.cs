/*
 * Action tile made of a label, an image and a button defined in XAML. Label and ImageSource pass
 * straight through to those children, while Command is a bindable property whose change callback
 * copies each new value to the inner button.
 */
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Xamarin.Forms;

namespace Bill.Views.Magasin
{
	public partial class MagasinActionButton : Grid
	{
		#region Public Properties
		/// <summary>
		/// Plain CLR pass-through properties, so unlike Command they cannot be targets of data
		/// bindings.
		/// </summary>
		public string Label
		{
			get { return LabelAction.Text; }
			set { LabelAction.Text = value; }
		}

		public ImageSource ImageSource
		{
			get { return ImageAction.Source; }
			set { ImageAction.Source = value; }
		}

		public Command Command
		{
			get { return (Command)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
		#endregion

		#region Public Constructor
		public MagasinActionButton()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Static Properties
		public static readonly BindableProperty CommandProperty =
			BindableProperty.Create("Command", typeof(Command), typeof(MagasinActionButton), propertyChanged: CommandChanged);

		/// <summary>
		/// Runs on every Command change; setting Command to null also clears the inner button's
		/// command.
		/// </summary>
		private static void CommandChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = (MagasinActionButton)bindable;
			control.ButtonAction.Command = newValue as Command;
		}
		#endregion
	}
}
