/*
 * Holds a fixed protocol name and identifier, giving the identifier as text and as a Guid parsed
 * once.
 */
using System;

namespace Cynorix.Dnp3
{
    public class Dnp3UdpConstants
    {
        /// <summary>
        /// Parsed once from ProtocolIdString.
        /// </summary>
        private static readonly Guid _protocolGUID = new Guid(ProtocolIdString);
        public const string ProtocolName = "Dnp3 UDP";
        public const string ProtocolIdString = "B69D626B-BC52-400B-BE48-C3BBEFB59F52";

        /// <summary>
        /// Returns the cached Guid, so no parsing happens per call.
        /// </summary>
        public static Guid ProtocolId
        {
            get { return _protocolGUID; }
        }
    }

}
