namespace Bill.Business.Core.Messages.Msg
{
    /// <summary>
    /// Sent by the home's view model when new data is there to show: the home rebuilds its blocks.
    /// </summary>
    public class DisplayDataOnHome
    {
    }
}
