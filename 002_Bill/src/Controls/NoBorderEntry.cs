using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// Entry that the platform draws without its border or underline (the memo list's rows).
    /// </summary>
    public class NoBorderEntry : Entry
    {
    }
}
