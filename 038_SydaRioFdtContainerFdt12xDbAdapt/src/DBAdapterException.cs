using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	/// <summary>
	/// General exception for all exceptions thrown by the adapters
	/// </summary>
	[Serializable()]
	public class DBAdapterException : ApplicationException
	{
        /// <summary>
        /// Message returns this field, not the base message. Text passed to the constructors goes
        /// only to the base class, so Message stays "DBAdapterException" unless MessageText is set.
        /// </summary>
        private string messageText = "DBAdapterException";

        #region Construction
        protected DBAdapterException(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
            // Needs the "messageText" entry that GetObjectData writes.
            messageText = info.GetString("messageText");
		}
		public DBAdapterException()
		{
		}
		public DBAdapterException(string message):base(message)
		{
		}
		public DBAdapterException(string message, Exception innerException):base(message, innerException)
		{
		}
		#endregion

        /// <summary>
        /// Derived classes put their description here through MessageText.
        /// </summary>
        public override string Message
        {
            get
            {
                return MessageText;
            }
        }

        /// <summary>
        /// The exceptions message text
        /// </summary>
        public string MessageText
        {
            get
            {
                return messageText;
            }
            set
            {
                messageText = value;
            }
        }

        protected void FormatException()
        {
            // Frame 3 is the code that created the exception when the call chain is base
            // FormatException (0), derived FormatException (1), derived constructor (2).
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();

            if (stackTrace.FrameCount >= 4)
            {
                System.Diagnostics.StackFrame stackFrame =
                    stackTrace.GetFrame(3);
                // The type name and method name are joined with no separator. For example, type
                // "A.B" and method "Load" give "A.BLoad".
                this.Source = new System.Text.StringBuilder(
                    stackFrame.GetMethod().DeclaringType.ToString()).
                    Append(stackFrame.GetMethod().Name).ToString();
            }
            else
            {
                // Fewer than four frames gives this placeholder instead.
                this.Source = "<no stack info available>";
            }
        }

        /// <summary>
        /// Must add "messageText", or the serialization constructor cannot read it back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("messageText", messageText);
        }
	}

    /// <summary>
    /// Raised when read locks are held and a write lock is attempted.
    /// </summary>
    [Serializable()]
    public class ReadLocksHeldException : DBAdapterException
    {
        /// <summary>
        /// Lock conflict error. The description becomes Message through FormatException. The base
        /// only receives the type name as its text.
        /// </summary>
        private string description = string.Empty;

        protected ReadLocksHeldException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            // Restores the description, then recomputes Source from the stack that is
            // deserializing the exception.
            FormatException();
        }
        /// <summary>
        /// With no arguments FormatException is not called, so Message stays "DBAdapterException"
        /// and Source is not set.
        /// </summary>
        public ReadLocksHeldException()
        {
        }
        public ReadLocksHeldException(string description)
            :base("ReadLocksHeldException")
        {
            this.description = description;
            FormatException();
        }
        public ReadLocksHeldException(string description, Exception innerException)
            : base("ReadLocksHeldException", innerException)
        {
            this.description = description;
            FormatException();
        }

        /// <summary>
        /// Hides the base method and does not override it. This extra call level is what the
        /// frame-3 choice in the base relies on.
        /// </summary>
        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        /// <summary>
        /// Writes the description after the base data, matching what the serialization constructor
        /// reads.
        /// </summary>
        public override void GetObjectData(	SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when write locks are held and another write lock is attempted
    /// </summary>
    [Serializable()]
    public class WriteLocksHeldException : DBAdapterException
    {
        /// <summary>
        /// Same pattern as ReadLocksHeldException. The description is the visible message and
        /// Source comes from the constructing caller.
        /// </summary>
        private string description = string.Empty;

        protected WriteLocksHeldException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public WriteLocksHeldException()
        {
        }
        public WriteLocksHeldException(string description)
            : base("WriteLocksHeldException")
        {
            this.description = description;
            FormatException();
        }
        public WriteLocksHeldException(string description, Exception innerException)
            : base("ReadLocksHeldException", innerException)
        {
            this.description = description;
            FormatException();
        }

        /// <summary>
        /// Hides the base method. Called only from this class's constructors.
        /// </summary>
        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when a lock acquisition for write Locks fails
    /// </summary>
    [Serializable()]
    public class AcquireWriteLocksException : DBAdapterException
    {
        /// <summary>
        /// Lock acquisition failure. Same description and Source handling as the other lock errors.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected AcquireWriteLocksException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }

        public AcquireWriteLocksException()
        {
        }
        public AcquireWriteLocksException(string description)
            :base("AcquireWriteLocksException")
        {
            this.description = description;
            FormatException();
        }

        public AcquireWriteLocksException(string description, Exception innerException)
            : base("AcquireWriteLocksException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when a request for a lock has been made, but the lockID doesn't match what the adapter expects.
    /// </summary>
    [Serializable()]
    public class InvalidLockIdException : DBAdapterException
    {
        /// <summary>
        /// Lock id mismatch. The description is the visible message, and the parameterless form
        /// leaves it at "DBAdapterException".
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected InvalidLockIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }

        public InvalidLockIdException()
        {
        }
        public InvalidLockIdException(string description)
            : base("InvalidLockIdException")
        {
            this.description = description;
            FormatException();
        }

        public InvalidLockIdException(string description, Exception innerException)
            : base("ReadLocksHeldException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when an attempt to read is made on a node that is not locked for reading or writing.
    /// </summary>
    [Serializable()]
    public class NodeNotLockedException : DBAdapterException
    {
        /// <summary>
        /// Reading a node without a lock. Deserialization needs the "description" entry written by
        /// GetObjectData.
        /// </summary>
        private string description = string.Empty;

        protected NodeNotLockedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public NodeNotLockedException()
        {
        }
        public NodeNotLockedException(string description)
            : base("NodeNotLockedException")
        {
            this.description = description;
            FormatException();
        }
        public NodeNotLockedException(string description, Exception innerException)
            : base("NodeNotLockedException", innerException)
        {
            this.description = description;
            FormatException();
        }

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when a release of a write lock fails.
    /// </summary>
    [Serializable()]
    public class ReleaseWriteLockException : DBAdapterException
    {
        /// <summary>
        /// Write lock release failure. The description becomes Message, and the base text is only
        /// the type name.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected ReleaseWriteLockException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public ReleaseWriteLockException()
        {
        }
        public ReleaseWriteLockException(string description)
            : base("ReleaseWriteLockException")
        {
            this.description = description;
            FormatException();
        }
        public ReleaseWriteLockException(string description, Exception innerException)
            : base("ReleaseWriteLockException", innerException)
        {
            this.description = description;
            FormatException();
        }

        #endregion
        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when something can go wrong coming out of a DTM while it's saving its engineering data.
    /// </summary>
    [Serializable()]
    public class SaveDataException : DBAdapterException
    {
        /// <summary>
        /// Save failure. The inner exception carries the cause, and Message carries only the
        /// description.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected SaveDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public SaveDataException()
        {
        }
        public SaveDataException(string description)
            : base("SaveDataException")
        {
            this.description = description;
            FormatException();
        }
        public SaveDataException(string description, Exception innerException)
            : base("SaveDataException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when something can go wrong while loading data.
    /// </summary>
    [Serializable()]
    public class LoadDataException : DBAdapterException
    {
        /// <summary>
        /// Load failure. Same layout as SaveDataException.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected LoadDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public LoadDataException()
        {
        }
        public LoadDataException(string description)
            : base("LoadDataException")
        {
            this.description = description;
            FormatException();
        }
        public LoadDataException(string description, Exception innerException)
            : base("LoadDataException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when an acquisition of a write lock on project file fails
    /// </summary>
    [Serializable()]
    public class AcquireProjectWriteLockException : DBAdapterException
    {
        /// <summary>
        /// Project file write lock acquisition failure. Follows the same description-to-Message
        /// pattern.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected AcquireProjectWriteLockException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public AcquireProjectWriteLockException()
        {
        }
        public AcquireProjectWriteLockException(string description)
            : base("AcquireProjectWriteLockException")
        {
            this.description = description;
            FormatException();
        }
        public AcquireProjectWriteLockException(string description, Exception innerException)
            : base("AcquireProjectWriteLockException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }

    /// <summary>
    /// Raised when an release of a write lock on project file fails
    /// </summary>
    [Serializable()]
    public class ReleaseProjectWriteLockException : DBAdapterException
    {
        /// <summary>
        /// Project file write lock release failure. Each deserialization recomputes Source from the
        /// current stack.
        /// </summary>
        private string description = string.Empty;

        #region Construction
        protected ReleaseProjectWriteLockException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.description = info.GetString("description");
            FormatException();
        }
        public ReleaseProjectWriteLockException()
        {
        }
        public ReleaseProjectWriteLockException(string description)
            : base("ReleaseProjectWriteLockException")
        {
            this.description = description;
            FormatException();
        }
        public ReleaseProjectWriteLockException(string description, Exception innerException)
            : base("ReleaseProjectWriteLockException", innerException)
        {
            this.description = description;
            FormatException();
        }
        #endregion

        protected void FormatException()
        {
            base.FormatException();
            this.MessageText = description;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base class to capture base class data.
            base.GetObjectData(info, context);

            // Write serialized data for our base.
            info.AddValue("description", description);
        }
    }
}
