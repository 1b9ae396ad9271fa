// Stand-in for BindingPinsBehavior, PinClickedToCommandBehavior and UpdateRegionBehavior of the
// Xamarin.Forms.GoogleMaps.Bindings package. Each behaviour takes the map's binding context as its
// own, so its bindings read the page's view model:
// - BindingPinsBehavior hands the map's pin collection to the view model (Value is OneWayToSource):
//   pins the view model adds to it are on the map;
// - PinClickedToCommandBehavior runs Command with the PinClickedEventArgs of each pin click;
// - UpdateRegionBehavior moves the map onto Region whenever Region changes.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    public abstract class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnAssociatedBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            bindable.BindingContextChanged -= OnAssociatedBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        void OnAssociatedBindingContextChanged(object sender, EventArgs e)
            => BindingContext = AssociatedObject.BindingContext;
    }

    public sealed class BindingPinsBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(ObservableCollection<Pin>), typeof(BindingPinsBehavior),
            default(ObservableCollection<Pin>), BindingMode.OneWayToSource);

        public ObservableCollection<Pin> Value
        {
            get => (ObservableCollection<Pin>)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            Value = bindable.Pins;
        }
    }

    public sealed class PinClickedToCommandBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PinClickedToCommandBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PinClicked += OnPinClicked;
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.PinClicked -= OnPinClicked;
            base.OnDetachingFrom(bindable);
        }

        void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            if (Command?.CanExecute(e) == true)
                Command.Execute(e);
        }
    }

    public sealed class UpdateRegionBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty RegionProperty = BindableProperty.Create(nameof(Region), typeof(MapSpan), typeof(UpdateRegionBehavior),
            propertyChanged: (bindable, oldValue, newValue) => ((UpdateRegionBehavior)bindable).MoveToRegion());
        public static readonly BindableProperty AnimatedProperty = BindableProperty.Create(nameof(Animated), typeof(bool), typeof(UpdateRegionBehavior), false);

        public MapSpan Region
        {
            get => (MapSpan)GetValue(RegionProperty);
            set => SetValue(RegionProperty, value);
        }

        public bool Animated
        {
            get => (bool)GetValue(AnimatedProperty);
            set => SetValue(AnimatedProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            MoveToRegion();
        }

        void MoveToRegion()
        {
            if (AssociatedObject != null && Region != null)
                AssociatedObject.MoveToRegion(Region, Animated);
        }
    }
}
