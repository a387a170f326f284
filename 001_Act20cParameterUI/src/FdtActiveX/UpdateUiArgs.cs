namespace Act20cParameterUI.FdtActiveX
{

    #region UpdateUiArgs

    // ----- UpdateUiArgs ------

    // This class holds the reason and the details of an update ui request.
    // It is the main object to communicate between the device object and the main dialog.
    internal class UpdateUiArgs
    {
        /// <summary>
        /// Reason is a plain integer code. Details carries data for that reason and may be any
        /// object. Both are fixed after construction.
        /// </summary>
        public UpdateUiArgs(int reason, object details)
        {
            Reason = reason;
            Details = details;
        }

        public object Details { get; private set; }
        public int Reason { get; private set; }
    }

    #endregion // Class UpdateUiArgs

    #region UpdateUiEventArgs

    // ----- UpdateUiEventArgs ------

    // This is a subclass of EventArgs class. This specialized EventArgs class provides the parameter to pass to the update ui event handler.
    // UpdateUiEventArgs contains the object UpdateUiArgs that is the main object to communicate between the device object and the main dialog.
    internal class UpdateUiEventArgs : System.EventArgs
    {
        /// <summary>
        /// Settable after creation and null until assigned.
        /// </summary>
        public UpdateUiArgs UpdateUiArgs { get; set; }
    }

    #endregion // Class UpdateUiEventArgs
}
