/*
 * Holds a serial-line protocol's fixed name and identifier string, and exposes that identifier
 * parsed once into a Guid.
 */
using System;

namespace Cynorix.Dnp3
    {
    public class Dnp3SerialLineConstants
        {
        public const string ProtocolName = "Dnp3 Serial Line";
        public const string ProtocolIdString = "67EF08B6-D978-4071-921E-08417EC19F78";
        
        public static Guid ProtocolId
            {
               get { return _protocolGUID; }
            }
        
        /// <summary>
        /// Parsed during static initialization, so every ProtocolId read returns this same stored
        /// value.
        /// </summary>
        private static readonly Guid _protocolGUID = new Guid(ProtocolIdString);

        }
    }
