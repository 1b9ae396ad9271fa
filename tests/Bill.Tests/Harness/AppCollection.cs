using Xunit;

namespace Bill.Tests.Harness
{
    /// <summary>
    /// Tests that start the App on the headless platform (AppSession): they take over the process's
    /// Xamarin.Forms platform, the app's settings and its data folder, so they run alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection
    {
        public const string Name = "Bill app";
    }
}
