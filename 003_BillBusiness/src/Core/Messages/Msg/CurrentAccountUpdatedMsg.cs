namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Sent when the account loaded in the app context changed.
    /// </summary>
    public class CurrentAccountUpdatedMsg
    {
    }
}
