namespace SydaRio.DtmManager.Gui.Tools
{
    using System.Windows;

    /// <summary>
    /// The <c>EventCommands</c> attached property provides the ability to
    /// map events to commands.
    /// </summary>
    public static class EventCommands
    {
        /// <summary>
        /// Registered as "ShadowEventList" with no public setter. XAML reaches the list through
        /// GetEventList and adds items to it.
        /// </summary>
        private static readonly DependencyProperty EventListProperty =
            DependencyProperty.RegisterAttached(
                "ShadowEventList",
                typeof(EventCommandList),
                typeof(EventCommands),
                new FrameworkPropertyMetadata(OnEventListChanged));

        /// <summary>
        /// The old list detaches its handlers before the new one attaches, so a replaced list stops
        /// reacting to events.
        /// </summary>
        private static void OnEventListChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            EventCommandList newEventList = args.NewValue as EventCommandList;
            EventCommandList oldEventList = args.OldValue as EventCommandList;

            if (oldEventList != null)
            {
                oldEventList.Detach();
            }

            if (newEventList != null)
            {
                newEventList.AttachTo(obj);
            }
        }

        /// <summary>
        /// Gets the list of events defined on the target element.
        /// </summary>
        /// <param name="dependencyObject">The target element.</param>
        /// <returns>Returns the event list defined on the target element.</returns>
        public static EventCommandList GetEventList(DependencyObject dependencyObject)
        {
            EventCommandList eventList = (EventCommandList)dependencyObject.GetValue(EventListProperty);

            // Created on first access. SetValue then raises OnEventListChanged, which attaches the
            // new, still empty list to the element.
            if (eventList == null)
            {
                eventList = new EventCommandList();
                dependencyObject.SetValue(EventListProperty, eventList);
            }

            return eventList;
        }
    }
}
