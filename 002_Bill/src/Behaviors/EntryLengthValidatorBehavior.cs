/*
 * Keeps an Entry's text at or below MaxLength by putting back the previous text whenever an edit
 * makes it longer.
 */
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        /// <summary>
        /// If MaxLength is left at 0, any non-empty text is rejected.
        /// </summary>
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is Entry entry && entry?.Text != null && entry.Text.Length > MaxLength)
            {
                // The handler is detached while the old text is restored, so that assignment's own
                // TextChanged does not run this check again.
                entry.TextChanged -= OnEntryTextChanged;
                entry.Text = e.OldTextValue;
                entry.TextChanged += OnEntryTextChanged;
            }
        }
    }
}
