namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;

    #endregion

    /// <summary>
    /// Specifies well know method types to group methods.
    /// </summary>
    /// <example>The method name is suffixed with a certain keyword.</example>
    public enum MethodType
    {
        /// <summary>
        /// In case no specific method type is defined for a certain method the undefined type is used.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The synchronous method type is used for all general methods including static methods.
        /// </summary>
        SynchronousMethod = 1,
        
        /// <summary>
        /// The property get method type is used for all get methods of read-only or read-write properties.
        /// </summary>
        PropertyGet = 2,
        
        /// <summary>
        /// The property set method type is used for all set methods of read-write properties.
        /// </summary>
        /// <remarks>The set method is separated as it needs to be treated in a different way than general methods.</remarks>
        PropertySet = 3,

        /// <summary>
        /// The open-event method type is used for event subscription.
        /// </summary>
        RaiseEvent = 4,

        /// <summary>
        /// The async-begin method type is used for the first step of the two separated asynchronous method calls.
        /// The async-begin method is used to start the method call and receive the handle to identify the asynchronous method call.
        /// </summary>
        AsyncBegin = 5,

        /// <summary>
        /// The async-callback method type is used for the second step of the two separated asynchronous method calls
        /// and to receive the result and temporarily result of the method call.
        /// </summary>
        InvokeCallback = 6,

        /// <summary>
        /// The async callback method type is the method on the remote client that is called by the async-callback method.
        /// </summary>
        AsyncCallback = 7,

        /// <summary>
        /// The async-end defines the third step to close the asynchronous method call.
        /// </summary>
        AsyncEnd = 8,

        /// <summary>
        /// The async-progress method type is used to track the progress of the asynchronous method call.
        /// </summary>
        AsyncProgress = 9,

        /// <summary>
        /// The async-cancel method type is used to cancel the asynchronous method call.
        /// </summary>
        AsyncCancel = 10
    }
}
