namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Sent when the service base addresses were replaced by a new list.
    /// </summary>
    public class CurrentServiceBaseUrlUpdatedMsg
    {
    }
}
