/*
 * Label renderer that forces text size into dip units after each element change and property
 * change. When the label has formatted text, it also rebuilds the font spans as FontSpanDip so
 * span text uses dip sizes too. A disposing flag stops base processing and measurement after
 * disposal. Exceptions from property changes and size requests are swallowed.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using Bill.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PlatformLabelRenderer = Xamarin.Forms.Platform.Android.LabelRenderer;

namespace Bill.Droid.Renderer
{
    public class DefaultLabelRenderer : PlatformLabelRenderer
    {
        /// <summary>
        /// Holds the argument of the last Dispose call; it gates base calls and OnMeasure.
        /// </summary>
        private bool _disposing;

        public DefaultLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            if (!_disposing)
            {
                base.OnElementChanged(e);
                SetFontSizeAgain();
            }

            // This runs whenever there is a new element, even when the base call above was
            // skipped.
            if (e.NewElement != null)
            {
                Control.VerticalScrollBarEnabled = false;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (!_disposing && Control != null && Element != null)
                {
                    base.OnElementPropertyChanged(sender, e);
                }

                // Called even when the base handler was skipped; SetFontSizeAgain does its own
                // null checks, and the empty catch absorbs any failure.
                SetFontSizeAgain();
            }
            catch { }
        }

        protected void SetFontSizeAgain()
        {
            var targetView = Control;
            var targetItem = Element;

            if (targetView != null && targetItem != null)
            {
                // Dip units follow screen density but not the user's font-scale setting, unlike
                // Sp.
                targetView.SetTextSize(ComplexUnitType.Dip, (float)targetItem.FontSize);
                if (targetItem.FormattedText != null)
                {
                    var spans = targetView.TextFormatted as SpannedString;
                    if (spans != null)
                    {
                        var resultSpan = new SpannableString(spans);
                        // Collects every CharacterStyle span across the whole text.
                        var spansArray = resultSpan.GetSpans(0, resultSpan.ToString().Length, Java.Lang.Class.FromType(typeof(CharacterStyle)));
                        int spanCounter = 0;
                        var idx = 0;

                        foreach (var characterSpan in spansArray)
                        {
                            var span = characterSpan as MetricAffectingSpan;

                            // Only spans whose Java class name contains "FontSpan" are replaced.
                            // They are matched by order to FormattedText.Spans through
                            // spanCounter.
                            if (span != null && ((Java.Lang.Object)span).Class.ToString().Contains("FontSpan"))
                            {
                                // Positions are rebuilt from the Forms span text lengths, not from
                                // the old span bounds. For example, texts "Ab" and "cde" give
                                // ranges 0–2 and 2–5.
                                var position = idx;
                                resultSpan.RemoveSpan(characterSpan);
                                var formsSpan = targetItem.FormattedText.Spans[spanCounter];
                                // Size comes from the label's FontSize, truncated to an int; only
                                // the style comes from the Forms span.
                                var fontSpan = new FontSpanDip((int)Element.FontSize, formsSpan.FontAttributes.ToTypefaceStyle(), targetView);

                                // A span with empty text is removed and not re-added, but the
                                // counter still advances.
                                if (formsSpan?.Text != null && formsSpan.Text.Length > 0)
                                {
                                    var end = position + formsSpan.Text.Length;
                                    resultSpan.SetSpan(fontSpan, position, end, SpanTypes.InclusiveInclusive);
                                    idx = end;
                                }

                                spanCounter++;
                            }
                        }

                        targetView.TextFormatted = resultSpan;
                    }
                }
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_disposing) return;
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void Dispose(bool disposing)
        {
            _disposing = disposing;
            base.Dispose(disposing);
        }

        public override SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint)
        {
            try
            {
                return base.GetDesiredSize(widthConstraint, heightConstraint);
            }
            catch
            {
                // On any failure the label reports a default, zero-sized request.
                return new SizeRequest();
            }
        }

    }

    /// <summary>
    /// Span that applies the default typeface for a style and a dip font size, converted to pixels
    /// with the text view's display metrics each time text is drawn or measured.
    /// </summary>
    internal class FontSpanDip : MetricAffectingSpan
    {
        private readonly float _fontSize;
        private readonly TypefaceStyle _typefaceStyle;

        private TextView _textView { get; }

        public FontSpanDip(float fontSize, TypefaceStyle typefaceStyle, TextView textView)
        {
            _fontSize = fontSize;
            _typefaceStyle = typefaceStyle;
            _textView = textView;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            Apply(tp);
        }

        public override void UpdateMeasureState(TextPaint textPaint)
        {
            Apply(textPaint);
        }

        private void Apply(Paint paint)
        {
            var typeface = Typeface.DefaultFromStyle(_typefaceStyle);
            paint.SetTypeface(typeface);
            // For example, 14 dip at density 2 gives a 28-pixel text size.
            paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, _fontSize, _textView.Resources.DisplayMetrics);
        }
    }
}
