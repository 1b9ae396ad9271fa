/*
 * Makes the Entry's return key move focus to NextView. A form control that implements
 * IFormFocusable uses its own focus method; any other view uses plain Focus.
 */
using Bill.Controls.Form;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class EntryViewFocusBehavior : Behavior<Entry>
    {
        public VisualElement NextView { get; set; }


        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);

            // NextView is read only at attach time. If it is not set by then, the entry keeps its
            // default return type and command.
            if (NextView == null)
            {
                return;
            }

            bindable.ReturnType = ReturnType.Next;

            bindable.ReturnCommand = new Command(() =>
            {
                if (NextView is IFormFocusable formFocusable)
                {
                    formFocusable.FocusOverride();
                    return;
                }

                NextView.Focus();
            });
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.ReturnCommand = null;
        }
    }
}
