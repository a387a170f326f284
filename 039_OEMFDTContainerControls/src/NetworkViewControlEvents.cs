using System;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// This class declares the events that the network view
    /// control could potentially fire.
    /// </summary>
    public class NetworkViewControlEvents
    {
        /// <summary>
        /// The selection change event.
        /// </summary>
        private SelectionChangeEventHandler m_selectionChangeEvent;
        #region Event Implementation

        public void ProjectViewControlEvents()
        { 

        }

        public void OnSelectionChange(object sender, string newSelection)
        {
            // The delegate field is null while nobody is subscribed, and invoking it then would
            // throw, so an empty subscriber list means nothing happens.
            if (m_selectionChangeEvent != null)
            {
                // Subscribers run one after another in the order they were added, and an exception
                // from one stops the rest from being called.
                m_selectionChangeEvent(sender, newSelection);
            }
        }

        #endregion //Event Implementation

        #region Public Events

        /// <summary>
        /// Delegate for any user code that wants to subscribe to the
        /// network view selection change event.
        /// </summary>
        public delegate void SelectionChangeEventHandler(object sender, string newSelection);

        /// <summary>
        /// Called by user code to subscribe or unsubscribe to the network view 
        /// selection change event.
        /// </summary>
        public event SelectionChangeEventHandler SelectionChange
        {
            add
            {
                // Adding the same handler twice makes it run twice per selection change.
                m_selectionChangeEvent += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged.
                m_selectionChangeEvent -= value;
            }
        }
        #endregion // Public Events
    }
}
