/*
 * Hooks a named event of the attached view by reflection and turns each raise into a call of the
 * bound command. The behavior copies the view's binding context on attach and follows later
 * changes, so bindings on Command and CommandParameter resolve against the view's data.
 * OnDetachingFrom removes the handler and the context subscription, using the event info and
 * delegate kept in the fields.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Behaviors
{
    /// <summary>
    /// Runs Command when the view raises the named event. The command gets CommandParameter when
    /// set, else the event arguments passed through Converter, else the event arguments.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));
        public static readonly BindableProperty ConverterProperty = BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        private View associatedObject;
        private EventInfo eventInfo;
        private Delegate handler;

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public IValueConverter Converter { get => (IValueConverter)GetValue(ConverterProperty); set => SetValue(ConverterProperty, value); }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            associatedObject = bindable;
            // The behavior is not in the view's tree, so it gets the view's context by copying it;
            // the subscription on the next line keeps it current.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            // EventName must be set before attaching; a name the view's type does not declare
            // throws here, and nothing is subscribed.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName) ?? throw new ArgumentException($"{bindable.GetType().Name} has no event {EventName}");
            // OnEvent takes (object, object), so one method can bind to the event's own handler
            // type when that type's parameters are reference types.
            handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // eventInfo is null if attach stopped before the event was found, so there is nothing
            // to remove.
            eventInfo?.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = associatedObject.BindingContext;

        private void OnEvent(object sender, object eventArgs)
        {
            var parameter = CommandParameter ?? (Converter != null ? Converter.Convert(eventArgs, typeof(object), null, null) : eventArgs);
            // Comparing to true treats a null Command as not executable.
            if (Command?.CanExecute(parameter) == true)
            {
                Command.Execute(parameter);
            }
        }
    }
}
