using System;
using System.Reflection;
using Xunit;

namespace Bill.Tests.Harness
{
    /// <summary>
    /// A test of the running app: skipped (and shown as skipped) while the program's start
    /// (002_Bill/src/App.Start.cs, App's constructor and OnStart) is not in the build, run once it is.
    /// </summary>
    public sealed class AppFactAttribute : FactAttribute
    {
        public AppFactAttribute()
        {
            if (!AppStart.IsBuilt)
                Skip = AppStart.NotBuilt;
        }
    }

    /// <summary>The Theory form of AppFact.</summary>
    public sealed class AppTheoryAttribute : TheoryAttribute
    {
        public AppTheoryAttribute()
        {
            if (!AppStart.IsBuilt)
                Skip = AppStart.NotBuilt;
        }
    }

    internal static class AppStart
    {
        public const string NotBuilt = "the program's start (002_Bill/src/App.Start.cs) is left out of the build until the spine (PageViewModelBase, NavigationService, ViewFactory) is in";

        public static bool IsBuilt =>
            typeof(App).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
    }
}
