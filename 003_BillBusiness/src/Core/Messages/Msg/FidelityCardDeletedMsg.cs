namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Sent once the app context was cleared of the loyalty card (logout, card deleted).
    /// </summary>
    public class FidelityCardDeletedMsg
    {
    }
}
