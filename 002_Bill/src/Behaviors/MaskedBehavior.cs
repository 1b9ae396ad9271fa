/*
 * Formats an Entry's text to a mask as the user types. Each character of Mask other than 'X' is a
 * fixed separator at its index, and the other positions take user input. On each text change the
 * separators are stripped, non-digits are optionally removed, the separators are put back at their
 * indexes, and the text is cut to the mask length. Writing the result back raises TextChanged
 * again, so a counter makes that next event only restore the cursor. Changing Mask rebuilds the
 * separator table through the property callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class MaskedBehavior : Behavior<Entry>
    {
        string _previousText = string.Empty;
        /// <summary>
        /// Counts the coming TextChanged events caused by this behavior's own writes; each one is
        /// used up by restoring the cursor instead of formatting again.
        /// </summary>
        private volatile int _changeToSkipCount;
        /// <summary>
        /// Cursor position to restore after a write made by this behavior.
        /// </summary>
        private int _nextSelection;
        /// <summary>
        /// Maps a mask index to its separator. It is null when Mask is null or empty, which turns
        /// formatting off.
        /// </summary>
        private IDictionary<int, char> _positions;

        public static readonly BindableProperty MaskProperty = BindableProperty.Create("Mask",
            typeof(string),
            typeof(MaskedBehavior),
            null,
            BindingMode.OneWay,
            null,
            MaskChanged);

        public string Mask
        {
            get { return (string) GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public bool OnlyDigits { get; set; }

        public bool OnlyDigitsOrPlusAtFirst { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private static void MaskChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            var bhv = (MaskedBehavior) bindable;
            bhv.SetPositions();
        }

        private void SetPositions()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                _positions = null;
                return;
            }

            var dictionary = new Dictionary<int, char>();

            // E.g. the mask "XX/XX" gives {2: '/'}.
            for (var i = 0; i < Mask.Length; i++)
            {
                if (Mask[i] != 'X')
                {
                    dictionary.Add(i,
                        Mask[i]);
                }
            }

            _positions = dictionary;
        }

        private void OnEntryTextChanged(object sender,
            TextChangedEventArgs args)
        {
            var entry = (Entry) sender;
            UpdateText(entry);
        }

        private void UpdateText(Entry entry)
        {
            if (_changeToSkipCount > 0)
            {
                entry.CursorPosition = _nextSelection;
                _changeToSkipCount--;
                return;
            }

            _nextSelection = entry.CursorPosition;

            var text = entry.Text;

            if (string.IsNullOrWhiteSpace(text) || _positions == null)
            {
                return;
            }

            // A shorter text counts as a deletion, which keeps the cursor from being pushed past a
            // separator below.
            var isBackspace = _previousText.Length > entry.Text.Length;

            // Every separator character is removed wherever it appears, including any the user
            // typed.
            text = _positions.Values.Aggregate(text, (current, separator) => current.Replace(separator.ToString(), string.Empty));

            if (OnlyDigits || OnlyDigitsOrPlusAtFirst)
            {
                var textArray = text.ToCharArray();
                var toRemove = new List<char>();

                // When a leading plus is allowed, the first character is checked on its own and
                // then left out of the digit check below.
                if (OnlyDigitsOrPlusAtFirst)
                {
                    toRemove.AddRange(textArray.Take(1).Where(textCharacter => !char.IsDigit(textCharacter) && textCharacter!='+'));
                    textArray = textArray.Skip(1).ToArray();
                }

                toRemove.AddRange(textArray.Where(textCharacter => !char.IsDigit(textCharacter)));

                // Each disallowed character is removed once, at its last occurrence. E.g. "1a2a"
                // collects ['a','a'] and becomes "12".
                toRemove.ForEach(otherCharacter =>
                {
                    text = ReplaceLastOccurrence(text,
                        otherCharacter.ToString(),
                        string.Empty);
                });
            }

            // A separator is inserted once the text reaches its index. With mask "XX/XX" and
            // "123", index 2 gets '/' to make "12/3", and a cursor at 3 moves to 4 so it stays
            // after the typed digit.
            foreach (var kvp in _positions)
            {
                if (text.Length >= kvp.Key + 1)
                {
                    var strVal = kvp.Value.ToString();
                    if (text.Substring(kvp.Key, 1) != strVal)
                        text = text.Insert(kvp.Key, strVal);

                    if (kvp.Key == _nextSelection - 1 && !isBackspace)
                        _nextSelection++;
                }
            }

            // Only one trailing character is dropped: with a mask length of 5, "12/345" becomes
            // "12/34".
            if (text.Length > Mask.Length)
                text = text.Remove(text.Length - 1);

            if (entry.Text != text)
            {
                // The counter goes up before the assignment, because the write raises TextChanged
                // again and that event must be skipped.
                _changeToSkipCount++;
                entry.Text = text;
            }

            // The early returns above leave this value unchanged.
            _previousText = entry.Text;
        }

        /// <summary>
        /// Returns source unchanged when find does not occur; matching uses the current culture.
        /// </summary>
        public static string ReplaceLastOccurrence(string source,
            string find,
            string replace)
        {
            var place = source.LastIndexOf(find,
                StringComparison.CurrentCulture);

            if (place == -1)
            {
                return source;
            }

            return source.Remove(place,
                    find.Length)
                .Insert(place,
                    replace);
        }
    }
}
