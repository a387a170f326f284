/*
 * Names a localisable string either by module and token or as a fixed constant, and gives it a
 * binary form, data-contract serialisation and value equality. Serialize and Deserialize must stay
 * in step: both use a ushort zero, a kind flag, then either the constant or the module followed by
 * the token.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Globalization
{
    [DataContract]
    public class ResourceToken
    {
        public const string DefaultModule = "";

        public ResourceToken(string module, string token)
        {
            // Only non-constant tokens reject null parts, which lets Equals call Token.Equals and
            // Module.Equals without null checks.
            if (module == null)
                throw new ArgumentNullException("module");
            if (token == null)
                throw new ArgumentNullException("token");

            this.IsConstant = false;
            this.Module = module;
            this.Token = token;
        }

        /// <summary>
        /// A constant may be null; Serialize then fails on it.
        /// </summary>
        public ResourceToken(string constantValue)
        {
            // Module and Token stay null for constants.
            this.IsConstant = true;
            this.ConstantValue = constantValue;
        }

        [DataMember]
        public bool IsConstant { get; private set; }

        [DataMember]
        public string ConstantValue { get; private set; }

        [DataMember]
        public string Module { get; private set; }

        [DataMember]
        public string Token { get; private set; }

        public static ResourceToken Deserialize(BinaryReader binaryReader)
        {
            // The leading ushort is read and discarded; Serialize always writes 0 there.
            binaryReader.ReadUInt16();
            bool isConstant = binaryReader.ReadBoolean();
            if (isConstant)
                return new ResourceToken(binaryReader.ReadString());

            string module = binaryReader.ReadString();
            string token = binaryReader.ReadString();
            return new ResourceToken(module, token);
        }

        public void Serialize(BinaryWriter binaryWriter)
        {
            binaryWriter.Write((ushort)0);
            binaryWriter.Write(this.IsConstant);
            if (this.IsConstant)
            {
                binaryWriter.Write(this.ConstantValue);
            }
            else
            {
                binaryWriter.Write(this.Module ?? string.Empty);
                binaryWriter.Write(this.Token);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var that = obj as ResourceToken;
            if (that == null)
                return false;

            if (this.IsConstant != that.IsConstant)
                return false;

            if (this.IsConstant)
                return string.Equals(this.ConstantValue, that.ConstantValue);

            // Module and Token are compared with ordinal, case-sensitive string equality.
            return this.Token.Equals(that.Token) && this.Module.Equals(that.Module);
        }

        public override int GetHashCode()
        {
            // Fields that Equals ignores for the token's kind are nulled, so two equal tokens
            // always produce the same hash.
            return new { this.IsConstant, ConstantValue = (this.IsConstant ? this.ConstantValue : null), Token = (this.IsConstant ? null : this.Token), Module = (this.IsConstant ? null : this.Module) }.GetHashCode();
        }

        public override string ToString()
        {
            if (this.IsConstant)
                return string.Format(CultureInfo.InvariantCulture, "ResourceToken C[{0}]", this.ConstantValue ?? "(null)");

            // Token is printed before Module, e.g. "ResourceToken T[Open, Menu]".
            return string.Format(CultureInfo.InvariantCulture, "ResourceToken T[{0}, {1}]", this.Token ?? "(null)", this.Module ?? "(null)");
        }
    }
}
