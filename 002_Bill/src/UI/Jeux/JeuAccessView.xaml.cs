/*
 * Shows one game-access item as a Frame whose click handler runs a bindable command, passing the
 * item taken from the binding context.
 */
using System;
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux
{
	[XamlFilePath("UI/Jeux/JeuAccessView.xaml")]
	public partial class JeuAccessView : Frame
	{
		public static readonly BindableProperty GoToGameCommandProperty = BindableProperty.Create(nameof(GoToGameCommand), typeof(Command<JeuAccess>), typeof(JeuAccessView));

		public Command<JeuAccess> GoToGameCommand
		{
			get
			{
				return (Command<JeuAccess>)GetValue(GoToGameCommandProperty);
			}
			set
			{
				SetValue(GoToGameCommandProperty, value);
			}
		}

		public JeuAccessView()
		{
			InitializeComponent();
		}

		private void GoToGameClicked(object sender, EventArgs e)
		{
			// Requires GoToGameCommand to be bound and the BindingContext to be a JeuAccess,
			// otherwise this call throws.
			GoToGameCommand.Execute((JeuAccess)BindingContext);
		}
	}
}
