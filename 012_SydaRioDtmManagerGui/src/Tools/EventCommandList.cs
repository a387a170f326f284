/*
 * Holds the EventCommand objects set on one element and keeps each of them attached to that
 * element. AttachTo attaches every current command and Detach detaches every one. The
 * collection-changed handler attaches commands added later and detaches removed ones. The element
 * is stored so that additions made after AttachTo can be wired to it.
 */
namespace SydaRio.DtmManager.Gui.Tools
{
    using System.Collections.Specialized;
    using System.Windows;

    /// <summary>
    /// The <c>EventCommandList</c> class is a collection of <c>EventCommand</c>
    /// objects.
    /// </summary>
    public class EventCommandList : FreezableCollection<EventCommand>
    {
        /// <summary>
        /// Element passed to AttachTo, or null before that and after Detach; while it is null,
        /// added commands stay unattached.
        /// </summary>
        private DependencyObject _attachedObject;

        /// <summary>
        /// Initializes a new instance of the <c>EventCommandList</c> class.
        /// </summary>
        public EventCommandList()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += HandleCollectionChanged;
        }

        internal void AttachTo(DependencyObject attachedObject)
        {
            _attachedObject = attachedObject;

            foreach (EventCommand command in this)
            {
                // EventCommand.Attach returns early for an object it already holds, so calling
                // AttachTo twice with the same element adds no second handler.
                command.Attach(_attachedObject);
            }
        }

        /// <summary>
        /// Detaches all event commands from any attached object.
        /// </summary>
        public void Detach()
        {
            foreach (EventCommand command in this)
            {
                command.Detach();
            }

            _attachedObject = null;
        }

        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced commands appear in OldItems; detaching them takes their handler
            // off the element.
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    EventCommand eventCommand = item as EventCommand;

                    if (eventCommand != null)
                    {
                        eventCommand.Detach();
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    EventCommand eventCommand = item as EventCommand;

                    if (eventCommand != null)
                    {
                        // Commands added before AttachTo are skipped here; AttachTo attaches them
                        // when it walks the whole list.
                        if (_attachedObject != null)
                        {
                            eventCommand.Attach(_attachedObject);
                        }
                    }
                }
            }
        }
    }
}
