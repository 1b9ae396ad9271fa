// Stand-in for Xamarin.CommunityToolkit.Effects.TouchEffect (and its TouchState, TouchStatus,
// TouchStateChangedEventArgs) of the Xamarin.CommunityToolkit package, with the XAML namespace
// http://xamarin.com/schemas/2020/toolkit. The platform side reports touches through HandleTouch:
// a touch that starts presses the element, one that completes or is cancelled releases it, and each
// change of state raises StateChanged.
using System;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Effects")]
[assembly: XmlnsPrefix("http://xamarin.com/schemas/2020/toolkit", "xct")]

namespace Xamarin.CommunityToolkit.Effects
{
    public enum TouchState
    {
        Normal,
        Pressed,
    }

    public enum TouchStatus
    {
        Started,
        Completed,
        Canceled,
    }

    public class TouchStateChangedEventArgs : EventArgs
    {
        public TouchStateChangedEventArgs(TouchState state) => State = state;

        public TouchState State { get; }
    }

    public class TouchEffect : RoutingEffect
    {
        public TouchEffect() : base("Xamarin.CommunityToolkit.TouchEffect")
        {
        }

        public event EventHandler<TouchStateChangedEventArgs> StateChanged;

        public TouchState State { get; private set; }

        /// <summary>Called by the platform for each touch on the element the effect is on.</summary>
        public void HandleTouch(TouchStatus status)
        {
            var state = status == TouchStatus.Started ? TouchState.Pressed : TouchState.Normal;
            if (state == State)
                return;

            State = state;
            StateChanged?.Invoke(Element ?? (object)this, new TouchStateChangedEventArgs(state));
        }
    }
}
