// Stand-in for Microsoft.AppCenter.AppCenter (SetUserId) of the Microsoft.AppCenter package: the user
// id set is kept and written with every crash report (see Crashes).
namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static volatile string _userId;

        internal static string UserId => _userId;

        public static void SetUserId(string userId) => _userId = userId;
    }
}
