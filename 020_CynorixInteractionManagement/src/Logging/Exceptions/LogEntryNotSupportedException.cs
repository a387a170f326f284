using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Cynorix.InteractionManagement.Logging.Exceptions
{
	/// <summary>
	/// Exception to inform calling component about an occured exception using not supported 
	/// log entries.
	/// </summary>
	[Serializable]
	public class LogEntryNotSupportedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class.
		/// </summary>
		public LogEntryNotSupportedException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class with a specified
		/// error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public LogEntryNotSupportedException( string message )
			: base( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class with a specified
		/// error message and a reference to the inner exception that is the
		/// cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.
		///  If the innerException parameter is not a null reference, 
		/// the current exception is raised in a catch block that handles the inner exception.</param>
		public LogEntryNotSupportedException( string message, Exception innerException )
			: base( message, innerException )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected LogEntryNotSupportedException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// The keys must match those written in GetObjectData, or deserialization throws.
			LogEntryType = (Type)info.GetValue("logEntryType", typeof(Type));
			Owner = info.GetString("owner");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class using a specifed type 
		/// and the information about the component which raised the exception.
		/// </summary>
		/// <param name="logEntryType">Type of the log entry.</param>
		public LogEntryNotSupportedException( Type logEntryType )
			: this( logEntryType, "Not specified" )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotSupportedException"/> class using a specifed type
		/// and a specified owner.
		/// </summary>
		/// <param name="logEntryType">Type of the log entry.</param>
		/// <param name="owner">The owner.</param>
		public LogEntryNotSupportedException( Type logEntryType, string owner )
		{
			// This constructor does not pass a message to the base exception, so Message is the
			// default text.
			LogEntryType = logEntryType;
			Owner = owner;
		}

		/// <summary>
		/// Gets the type of the log entry.
		/// </summary>
		/// <value>The type of the log entry.</value>
		public Type LogEntryType { get; private set; }

		/// <summary>
		/// Gets the owner.
		/// </summary>
		/// <value>The owner.</value>
		public string Owner { get; private set; }

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).</exception>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/>
		/// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The base call must come first so the standard exception data is written alongside
			// the two extra values.
			base.GetObjectData( info, context );

			info.AddValue( "logEntryType", LogEntryType, typeof(Type) );
			info.AddValue( "owner", Owner, typeof(string) );
		}
	}
}
