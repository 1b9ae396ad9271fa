/*
 * Contract for a form element that supplies its own focus behaviour.
 */
namespace Bill.Controls.Form
{
	public interface IFormFocusable
	{
		void FocusOverride();
	}
}
