using System;
using Xamarin.Forms;

namespace Bill.Effects
{
    /// <summary>
    /// Asks the platform to report the vertical scroll of the list view it is attached to: the
    /// platform effect calls OnScrollVerticalChangedAction with the scroll offset.
    /// </summary>
    public class ListViewSrollListenerEffect : RoutingEffect
    {
        public ListViewSrollListenerEffect() : base(EffectsConfiguration.EffectsNamespace + "." + nameof(ListViewSrollListenerEffect)) { }

        public Action<double> OnScrollVerticalChangedAction { get; set; }
    }
}
