using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// Tests that change the app's process-wide settings (current environment, its environment
    /// variables, the shared HTTP client) run one after the other.
    /// </summary>
    [CollectionDefinition(Name)]
    public class BillSettingsCollection
    {
        public const string Name = "Bill settings";
    }
}
