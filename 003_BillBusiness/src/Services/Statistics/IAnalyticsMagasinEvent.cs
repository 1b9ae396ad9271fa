namespace Bill.Business.Services.Statistics
{
    /// <summary>
    /// A store as the store events (call, itinerary, concept tap) report it.
    /// </summary>
    public interface IAnalyticsMagasinEvent
    {
        string Id { get; }
        string GoogleAnalyticsShopLabel { get; }
        string GoogleAnalyticsShopType { get; }
        string ZipCode { get; }
    }

    /// <summary>
    /// A store as the store-selection event reports it: its own name and type.
    /// </summary>
    public interface IAnalyticsMagasinSelectionEvent
    {
        string Id { get; }
        string Name { get; }
        string Type { get; }
        string ZipCode { get; }
    }
}
