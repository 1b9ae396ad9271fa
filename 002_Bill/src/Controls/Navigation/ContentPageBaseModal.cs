namespace Bill.Controls.Navigation
{
    /// <summary>
    /// Modal page of the page-based screens: a PageModal (closed by its navbar's close button or
    /// the hardware back).
    /// </summary>
    public class ContentPageBaseModal : PageModal
    {
        public ContentPageBaseModal(bool enableBackButton = true, bool hideTopbar = false) : base(enableBackButton, hideTopbar)
        {
        }
    }
}
