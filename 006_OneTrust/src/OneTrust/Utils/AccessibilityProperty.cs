/*
 * Attached VoiceOver text for a View. Setting it puts the view in the accessible tree only when
 * the text is non-empty, and it copies the text into the accessible name.
 */
using Xamarin.Forms;
namespace OneTrust.Utils
{
	internal static class AccessibilityProperty
    {
		public static readonly BindableProperty VoiceOverProperty =
			BindableProperty.CreateAttached("VoiceOver", typeof(string), typeof(View), string.Empty, BindingMode.OneWay, propertyChanged: VoiceOverChanged);

		static void VoiceOverChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (View)bindable;
			var text = (string)newValue;

			view.SetValue(AutomationProperties.IsInAccessibleTreeProperty, !string.IsNullOrEmpty(text));
			view.SetValue(AutomationProperties.NameProperty, text);

			// An existing AutomationId is never overwritten; the VoiceOver text fills it only
			// while it is empty.
			if (string.IsNullOrEmpty(view.AutomationId))
				view.AutomationId = text;
		}

		public static string GetVoiceOver(BindableObject view)
		{
			return (string)view.GetValue(VoiceOverProperty);
		}

		public static void SetVoiceOver(BindableObject view, string value)
		{
			view.SetValue(VoiceOverProperty, value);
		}
    }
}
