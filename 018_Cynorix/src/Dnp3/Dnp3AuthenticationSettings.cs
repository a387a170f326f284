using System;
using System.Runtime.Serialization;

namespace Cynorix.Dnp3
{
    /// <summary>
    /// This Datatype describes an Dnp3AuthenticationSettings.
    /// </summary>
    [DataContract]
    public class Dnp3AuthenticationSettings
    {
        #region Properties (5)

        /// <summary>
        /// DTM uses the public key corresponding to the deviceâ€™s UpdateKey and encrypts the key-change user number.The device can only decrypt it with its private key.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Byte[] EncryptedUserNumber { get; set; }
        /// <summary>
        /// All four byte arrays are required in the contract and are stored by reference.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Byte[] EncryptedUpdateKey { get; set; }
        [DataMember(IsRequired = true)]
        public Byte[] EncryptedUserName { get; set; }
        [DataMember(IsRequired = true)]
        public Byte[] EncryptedPassword { get; set; }
        /// <summary>
        /// Each enum value is the key length in bytes. For example, Key128Bit is 16, and 16 bytes
        /// times 8 bits gives 128 bits.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dnp3SecureSessionKeyLength SessionKeyLength { get; set; }

        #endregion Properties

        /// <summary>
        /// This Type defines the SessionKeyLength.
        /// </summary>
        [Flags]
        [DataContract]
        public enum Dnp3SecureSessionKeyLength : byte
        {
            /// <summary>
            ///Length of Session Key is 128 Bit.
            /// </summary>
            [EnumMember]
            Key128Bit = 16,
            /// <summary>
            ///Length of Session Key is 192 Bit.
            /// </summary>
            [EnumMember]
            Key192Bit = 24,
            /// <summary>
            ///Length of Session Key is 256 Bit.
            /// </summary>
            [EnumMember]
            Key256Bit = 32,
            /// <summary>
            ///Length of Session Key is 384 Bit.
            /// </summary>
            [EnumMember]
            Key384Bit = 48,
            /// <summary>
            ///Length of Session Key is 512 Bit.
            /// </summary>
            [EnumMember]
            Key512Bit = 64,
            /// <summary>
            ///Length of Session Key is 1024 Bit.
            /// </summary>
            [EnumMember]
            Key1024Bit = 128
        }
    }
}
