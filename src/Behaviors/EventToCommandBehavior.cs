/*
 * Hooks any event of a view, found by name through reflection when the behavior is attached, to a
 * command that runs with a null parameter. The base class copies the view's binding context onto
 * the behavior, so Command can bind to the page's view model.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace drarolix.Behaviors
{
    /// <summary>
    /// Runs Command whenever the view raises the event named by EventName.
    /// </summary>
    public class EventToCommandBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private EventInfo _EventInfo;
        private Delegate _Handler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // EventName must already be set when the behavior is attached. An unknown event name
            // throws here, so a misspelt name fails as soon as the page attaches the behavior.
            _EventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event '{EventName}' on {bindable.GetType().Name}");
            // OnEvent takes (object, EventArgs), so a delegate of the event's own handler type can
            // be built from it for any event whose arguments derive from EventArgs.
            _Handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(_EventInfo.EventHandlerType, this);
            _EventInfo.AddEventHandler(bindable, _Handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // The null check covers a detach that follows an attach that threw.
            _EventInfo?.RemoveEventHandler(bindable, _Handler);
            base.OnDetachingFrom(bindable);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
