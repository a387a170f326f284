using System;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Logging.Exceptions
{
	/// <summary>
	/// Exception class for exceptions which may occur while initializing a log sink.
	/// </summary>
	[Serializable]
	public class LogSinkInitializeException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogSinkInitializeException"/> class.
		/// </summary>
		public LogSinkInitializeException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogSinkInitializeException"/> class with a specified
		/// error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public LogSinkInitializeException( string message )
			: base( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogSinkInitializeException"/> class with a specified
		/// error message and a reference to the inner exception that is the
		/// cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.
		///  If the innerException parameter is not a null reference, 
		/// the current exception is raised in a catch block that handles the inner exception.</param>
		public LogSinkInitializeException( string message, Exception innerException )
			: base( message, innerException )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogSinkInitializeException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected LogSinkInitializeException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}
	}
}
