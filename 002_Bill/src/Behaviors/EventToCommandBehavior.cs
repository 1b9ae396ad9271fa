/*
 * Bridges a control's event to an ICommand without code-behind. On attach it finds the event by
 * name on the control's runtime type through reflection, builds a delegate of that event's handler
 * type over OnEvent, and subscribes it. On detach it removes that same delegate, which is kept in
 * _handler alongside _eventInfo. EventName is read only once, at attach, so it must already be set
 * by then; later changes to it have no effect.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    /// <summary>
    /// Runs Command when the control raises the event named EventName. The command gets
    /// CommandParameter when set, else the event's arguments.
    /// </summary>
    public class EventToCommandBehavior : BehaviorBase<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        private Delegate _handler;
        private EventInfo _eventInfo;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);

            // A name the control's type does not expose throws ArgumentException here, before
            // _eventInfo is assigned, so attaching fails instead of silently doing nothing.
            _eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event '{EventName}' on {bindable.GetType().Name}");
            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // OnEvent takes (object, object), so this one method can be bound to any handler type
            // whose sender and argument parameters are reference types, such as EventHandler or
            // EventHandler<TextChangedEventArgs>.
            _handler = method.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // The null check covers a detach after an attach that never found the event. The same
            // _handler instance must be removed, because a newly built delegate would not match
            // the subscribed one.
            _eventInfo?.RemoveEventHandler(bindable, _handler);
            _handler = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnEvent(object sender, object eventArgs)
        {
            // A null CommandParameter, whether unset or bound to null, makes the command receive
            // the event arguments instead, e.g. a TextChangedEventArgs. CanExecute is asked with
            // the same value that Execute then gets.
            var parameter = CommandParameter ?? eventArgs;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
