namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// A message for the user, shown as a popup (isPopup) or as a banner.
    /// </summary>
    public class DisplayMsg
    {
        public bool IsPopup { get; }

        public string Title { get; set; }

        public string Message { get; set; }

        public DisplayMsg(bool isPopup = false)
        {
            IsPopup = isPopup;
        }
    }
}
