namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Sent when the current store of the app context switched to another one.
    /// </summary>
    public class CurrentMagasinUpdatedMsg
    {
    }
}
