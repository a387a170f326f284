namespace SydaRio.DtmManager.Gui.Tools
{
    using System.Windows;

    /// <summary>
    /// The <c>EventCommandArgs</c> class provides references to the 
    /// event raised, the event arguments, and the command parameter.
    /// </summary>
    public class EventCommandArgs
    {
        /// <summary>
        /// Initialize an instance of <c>EventCommandArgs</c>.
        /// </summary>
        /// <param name="commandParameter">The command parameter.</param>
        /// <param name="eventArgs">The routed event arguments.</param>
        /// <param name="routedEvent">The routed event.</param>
        public EventCommandArgs(object commandParameter, RoutedEventArgs eventArgs, RoutedEvent routedEvent)
        {
            // All three values are set only here. The setters are private, so a command handler
            // can read the parameter, the routed event arguments and the triggering event but
            // cannot reassign them.
            Event = routedEvent;
            EventArgs = eventArgs;
            CommandParameter = commandParameter;
        }

        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        public object CommandParameter { get; private set; }

        /// <summary>
        /// Gets the routed event arguments.
        /// </summary>
        public RoutedEventArgs EventArgs { get; private set; }

        /// <summary>
        /// Gets the routed event.
        /// </summary>
        public RoutedEvent Event { get; private set; }
    }
}
