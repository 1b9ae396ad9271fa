using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// Label whose Text is HTML (paragraphs, line breaks, bold, links), shown as formatted text.
    /// </summary>
    public class HtmlFormattedLabel : Label
    {
        public HtmlFormattedLabel()
        {
            TextType = TextType.Html;
        }
    }
}
