/*
 * Stores a string on any Xamarin.Forms element and, on each change, copies it into the
 * accessibility name and marks the element as part of the accessible tree. It also uses the string
 * as the automation id if no id is set yet. GetVoiceOver and SetVoiceOver are the accessors XAML
 * uses for the attached property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.AttachedProperties
{
    [Preserve(AllMembers = true)]
    public static class AccessibilityProperty
    {
        public static readonly BindableProperty VoiceOverProperty = BindableProperty.CreateAttached(
            "VoiceOver",
            typeof(string),
            typeof(View),
            string.Empty,
            BindingMode.OneWay,
            null,
            VoiceOverChanged);

        private static void VoiceOverChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            // A bindable that is not an Element makes this cast throw InvalidCastException.
            var view = (Element)bindable;

            view.SetValue(AutomationProperties.IsInAccessibleTreeProperty,
                true);
            view.SetValue(AutomationProperties.NameProperty,
                newValue);

            // The automation id is filled only while it is empty, so an id set earlier, by hand or
            // by a previous change, is kept.
            if (string.IsNullOrEmpty(view.AutomationId))
            {
                view.AutomationId = (string)newValue;
            }
        }

        public static string GetVoiceOver(BindableObject view)
        {
            return (string)view.GetValue(VoiceOverProperty);
        }

        public static void SetVoiceOver(BindableObject view,
            string value)
        {
            view.SetValue(VoiceOverProperty,
                value);
        }
    }
}
