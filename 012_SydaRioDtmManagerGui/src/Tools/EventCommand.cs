/*
 * Binds a routed event on a UI element to an ICommand. Setting Event or calling Attach adds one
 * OnEvent handler to the attached element, and each time that event is raised the command is
 * checked and run. The handler is added only when the attached object is a UIElement and Event is
 * not null. The event it was added for is kept in _registeredEvent, so it can still be removed
 * after Event changes.
 */
namespace SydaRio.DtmManager.Gui.Tools
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// The <c>EventCommand</c> class represents a mapping of a routed event to
    /// an <see cref="ICommand"/> instance.
    /// </summary>
    public class EventCommand : Animatable
    {
        #region Public Static Fields

        /// <summary>
        /// Identifies the <see cref="Command"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                "Command",
                typeof(ICommand),
                typeof(EventCommand),
                new FrameworkPropertyMetadata(null, HandleCommandPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="CommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(
                "CommandParameter",
                typeof(object),
                typeof(EventCommand),
                new FrameworkPropertyMetadata(null, HandleCommandParameterChanged));

        /// <summary>
        /// Identifies the <see cref="Event"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EventProperty =
            DependencyProperty.Register(
                "Event",
                typeof(RoutedEvent),
                typeof(EventCommand),
                new FrameworkPropertyMetadata(null, HandleEventChanged));

        #endregion

        #region Fields

        /// <summary>
        /// Object given to the last Attach call, or null after Detach; a handler is only added when
        /// this is a UIElement.
        /// </summary>
        private DependencyObject _attachedObject;

        /// <summary>
        /// Event that OnEvent is currently added for, or null when no handler is added.
        /// Unregistering uses this rather than Event, because Event's change callback runs after
        /// the property already holds the new value.
        /// </summary>
        private RoutedEvent _registeredEvent;

        #endregion

        #region Event Handling

        /// <summary>
        /// Forwards an Event change to the instance so the handler moves to the new event.
        /// </summary>
        private static void HandleEventChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EventCommand eventCommand = sender as EventCommand;
            if (eventCommand != null)
            {
                eventCommand.OnEventNameChanged();
            }
        }

        private static void HandleCommandParameterChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EventCommand eventCommand = sender as EventCommand;
            if (eventCommand != null)
            {
                eventCommand.OnCommandParameterChanged();
            }
        }

        private static void HandleCommandPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EventCommand eventCommand = sender as EventCommand;
            if (eventCommand != null)
            {
                eventCommand.OnCommandPropertyChanged();
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> instance to be invoked.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter to pass to when invoking the command.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the routed event that triggers the command.
        /// </summary>
        public RoutedEvent Event
        {
            get { return (RoutedEvent)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Attaches the command instance to the specified object.
        /// </summary>
        /// <param name="attachedObject">The object to attach to.</param>
        public void Attach(DependencyObject attachedObject)
        {
            // Attaching again to the same object returns early, so no second handler is added; a
            // null argument throws here because Equals is called on it.
            if (attachedObject.Equals(_attachedObject))
            {
                return;
            }

            // Removes the handler from the previous element before the new object is stored;
            // otherwise it would stay on that element.
            Detach();

            _attachedObject = attachedObject;

            RegisterEventHandler();
        }

        /// <summary>
        /// Detaches the command instance from the object it's attached to.
        /// </summary>
        public void Detach()
        {
            UnregisterEventHandler();
            _attachedObject = null;
        }
        #endregion

        #region Private Methods

        private void RegisterEventHandler()
        {
            UIElement attachedElement = _attachedObject as UIElement;

            if (attachedElement == null)
            {
                return;
            }

            // Removing first keeps at most one handler per EventCommand, so re-registering after
            // an Event change leaves no old handler behind.
            UnregisterEventHandler();

            if (Event != null)
            {
                attachedElement.AddHandler(Event, new RoutedEventHandler(OnEvent));
                _registeredEvent = Event;
            }
        }

        private void UnregisterEventHandler()
        {
            UIElement attachedElement = _attachedObject as UIElement;

            if (attachedElement == null)
            {
                return;
            }

            if (_registeredEvent == null)
            {
                return;
            }

            // A new delegate over the same instance method compares equal to the one added, so
            // RemoveHandler finds and removes it.
            attachedElement.RemoveHandler(_registeredEvent, new RoutedEventHandler(OnEvent));
            _registeredEvent = null;
        }

        private void OnEventNameChanged()
        {
            // If nothing is attached, RegisterEventHandler returns without change; if Event became
            // null, the old handler is removed and none is added.
            RegisterEventHandler();
        }

        private void OnCommandPropertyChanged()
        {
        }

        private void OnCommandParameterChanged()
        {
        }

        private void OnEvent(object sender, RoutedEventArgs args)
        {
            if (Command != null)
            {
                // CanExecute gets the bare CommandParameter, but Execute gets an EventCommandArgs
                // wrapping it with the event arguments and current Event, so Execute must accept
                // that wrapper.
                if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(new EventCommandArgs(CommandParameter, args, Event));
                }
            }
        }
        #endregion

        protected override Freezable CreateInstanceCore()
        {
            // A Freezable clone starts from this new instance, so it copies the dependency
            // properties but not the attached object or registered event.
            return new EventCommand();
        }
    }
}
