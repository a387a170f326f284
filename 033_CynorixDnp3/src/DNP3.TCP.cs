/*
 * Defines the Dnp3 TCP protocol's display name and its identifier, kept as a string and parsed
 * once into a read-only Guid.
 */
using System;
using System.Net.Sockets;

using Cynorix.Datatypes;

namespace Cynorix.Dnp3
{
	public class Dnp3TcpConstants
	{
		#region Dnp3 TCP Protocol Constants
		public const string ProtocolName = "Dnp3 TCP";
		public const string ProtocolIdString = "10F69252-79D8-4B9C-A0EA-3A92CE739C8D";
		/// <summary>
		/// Parsed once at static initialization, so ProtocolId never reparses.
		/// </summary>
		private static readonly Guid _protocolGUID = new Guid(Dnp3TcpConstants.ProtocolIdString);
		public static Guid ProtocolId
		{
			get { return _protocolGUID; }
		}
		#endregion
	}
}
