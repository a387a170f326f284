/*
 * Supplies a fixed protocol name and identifier text, the latter parsed once into the Guid that
 * ProtocolId returns.
 */
namespace Cynorix.Dnp3
{
    using System;

    public class Dnp3UsbConstants
    {
        public const string ProtocolName = "Dnp3 USB";
        public const string ProtocolIdString = "F689F4EC-5EC1-4B05-963E-7B7FEF46A23D";

        /// <summary>
        /// Parsed during type initialization, not on each read.
        /// </summary>
        private static readonly Guid _protocolGUID = new Guid(ProtocolIdString);

        public static Guid ProtocolId 
        {
            get { return _protocolGUID; }
        }
    }
}
