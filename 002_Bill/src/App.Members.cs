using System.Threading;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// The app's state (account, card, store, configuration), one for the whole app.
        /// </summary>
        public static Bill.AppContext AppContext => Bill.AppContext.Context;

        /// <summary>
        /// Size of the screen in device-independent units and the pixels per unit; set by the
        /// platform head at start.
        /// </summary>
        public static double ScreenWidth { get; set; }
        public static double ScreenHeight { get; set; }
        public static double Density { get; set; }

        /// <summary>
        /// One authentication with the server at a time; requests that find it taken wait for it
        /// to end.
        /// </summary>
        public static readonly SemaphoreSlim AuthenticationSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Held while the user re-links a card whose session the server dropped.
        /// </summary>
        public static readonly SemaphoreSlim DesyncSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Held while a replaced loyalty card is being swapped for the new one.
        /// </summary>
        public static readonly SemaphoreSlim ReplaceFidSemaphore = new SemaphoreSlim(1, 1);
    }
}
