/*
 * Describes a text either as a fixed constant or as a module and token pair with optional format
 * arguments, and can be stored as a data contract or in a compact binary form. Constructors
 * enforce one form per instance: constant tokens fill only ConstantValue, others require non-null
 * Module and Token and arguments whose runtime types are serializable. Serialize and Deserialize
 * write and read a versioned binary layout in which the argument array is packed by
 * BinaryFormatter and read back through a binder that admits a fixed list of primitive type names.
 * Equality and hashing use the form and its identifying strings but never the arguments.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SydaRio.DtmManager.Globalization
{
    [DataContract]
    public class ResourceToken
    {
        public const string DefaultModule = "";
        public const string StandardLibraryModule = "dtmMANAGER3_Standard_Library";

        public ResourceToken(string module, string token)
            : this(module, token, null)
        {
        }

        public ResourceToken(string module, string token, object arg0)
            : this(module, token, new object[]{arg0})
        {
        }

        public ResourceToken(string module, string token, object arg0, object arg1)
            : this(module, token, new object[]{arg0, arg1})
        {
        }

        public ResourceToken(string module, string token, object arg0, object arg1, object arg2)
            : this(module, token, new object[]{arg0, arg1, arg2})
        {
        }

        /// <summary>
        /// All other module/token constructors end here; null args means no format arguments.
        /// </summary>
        public ResourceToken(string module, string token, object[] args)
        {
            if (module == null)
                throw new ArgumentNullException("module");
            if (token == null)
                throw new ArgumentNullException("token");

            ValidateArgsArgument(args);

            // ConstantValue stays null for this form.
            IsConstant = false;
            Module = module;
            Token = token;
            Args = args;
        }

        public ResourceToken(string constantValue)
        {
            if (constantValue == null)
                throw new ArgumentNullException("constantValue");

            // Module, Token and Args stay null for this form.
            IsConstant = true;
            ConstantValue = constantValue;
        }

        [DataMember]
        public bool IsConstant { get; private set; }

        [DataMember]
        public string ConstantValue { get; private set; }

        [DataMember]
        public string Module { get; private set; }

        [DataMember]
        public string Token { get; private set; }

        [DataMember]
        public object[] Args { get; private set; }

        /// <summary>
        /// Reads the layout Serialize writes: a ushort version, a constant flag, then either the
        /// constant string or module, token, an args flag and a length-prefixed argument blob.
        /// </summary>
        public static ResourceToken Deserialize(BinaryReader binaryReader)
        {
            binaryReader.ReadUInt16(); // version number, not used yet
            if (binaryReader.ReadBoolean())
            {
                var constantValue = binaryReader.ReadString();
                return new ResourceToken(constantValue);
            }

            var module = binaryReader.ReadString();
            var token = binaryReader.ReadString();

            // When the flag is false args stays null, so an empty array written by Serialize comes
            // back as null.
            object[] args = null;
            if (binaryReader.ReadBoolean())
            {
                // The Int32 prefix tells exactly how many bytes belong to the arguments, so the
                // reader stops at the blob's end.
                var binaryLength = binaryReader.ReadInt32();
                args = DeserializeFromBinaryData(binaryReader.ReadBytes(binaryLength));
            }
            return new ResourceToken(module, token, args);
        }

        public void Serialize(BinaryWriter binaryWriter)
        {
            binaryWriter.Write((ushort)0); // version number, not used yet
            binaryWriter.Write(IsConstant);
            if (IsConstant)
            {
                binaryWriter.Write(ConstantValue);
                return;
            }

            // Module is non-null for this form after construction; the fallback keeps the written
            // string non-null.
            binaryWriter.Write(Module ?? string.Empty);
            binaryWriter.Write(Token);
            // An empty array counts as no arguments, e.g. Args of length 0 writes only false.
            var hasArgs = Args != null && Args.Length > 0;
            binaryWriter.Write(hasArgs);
            if(hasArgs)
            {
                var argsBytes = SerializeToBinaryData(Args);
                binaryWriter.Write(argsBytes.Length);
                binaryWriter.Write(argsBytes);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Exact type match, so a derived instance never equals a base instance.
            if (GetType() != obj.GetType())
                return false;
            var other = obj as ResourceToken;

            Debug.Assert(other != null);

            if (IsConstant != other.IsConstant)
                return false;
            // if one resource token is constant don't compare it to an non constant resource token
            if (IsConstant)
                return ConstantValue.Equals(other.ConstantValue);

            // Args are ignored: two tokens with the same module and token but different arguments
            // are equal.
            return Token.Equals(other.Token) && Module.Equals(other.Module);
        }

        [SuppressMessage("Gendarme.Rules.BadPractice", "DoNotRelyOnEqualsAndGetHashCodeMethodsInValueTypesRule", Justification = "Field is readonly and will not be mutated.")]
        public override int GetHashCode()
        { 
            // The anonymous type hashes its members together; fields of the other form are nulled
            // so the hash follows the same fields Equals compares.
            return new
                       {
                           IsConstant,
                           ConstantValue = IsConstant ? ConstantValue : null,
                           Token = IsConstant ? null : Token,
                           Module = IsConstant ? null : Module,
                       }.GetHashCode();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.String.Format(System.String,System.Object[])", Justification = "Method only used for debug output.")]
        public override string ToString()
        {
            if(IsConstant)
                return string.Format(CultureInfo.InvariantCulture, "ResourceToken C[{0}]", ConstantValue ?? "(null)");
            // Token is printed before Module.
            return string.Format(CultureInfo.InvariantCulture, "ResourceToken T[{0}, {1}]", Token ?? "(null)", Module ?? "(null)");
        }


        private static byte[] SerializeToBinaryData(object[] args)
        {
            using (var memoryStream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                var length = args.Length;
                // The count goes first as a boxed Int32, then each element in order, matching the
                // reads in DeserializeFromBinaryData.
                formatter.Serialize(memoryStream, length);
                for (var i = 0; i < length; ++i)
                    formatter.Serialize(memoryStream, args[i]);
                return memoryStream.ToArray();
            }
        }

        private static object[] DeserializeFromBinaryData(byte[] binaryData)
        {
            using (var memoryStream = new MemoryStream(binaryData))
            {
                var formatter = new BinaryFormatter { Binder = new ArgsTypesBinder() };
                // The binder must admit System.Int32 for this count to be read back.
                var length = (int)formatter.Deserialize(memoryStream);
                var args = new object[length];
                for (var i = 0; i < length; ++i)
                    args[i] = formatter.Deserialize(memoryStream);
                return args;
            }
        }
        
        private void ValidateArgsArgument(object[] args)
        {
            // A null or empty array passes; elements are expected non-null, since each is asked
            // for its runtime type.
            if(args != null && args.Length > 0)
            {
                for (var i = 0; i < args.Length; ++i)
                {
                    var type = args[i].GetType();
                    if(!type.IsSerializable)
                    {
                        throw new ArgumentException("Each element in args argument should be serializable.", "args");
                    }
                }
            }
        }

        // Admits only the count and the argument types that the parameters write; any other type
        // stops the read. Returning null keeps the formatter's own resolution of an admitted type.
        private sealed class ArgsTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Full type names compared exactly against the name the formatter reports.
            /// </summary>
            private static readonly string[] AllowedTypeNames =
            {
                "System.Byte", "System.Int32", "System.UInt32", "System.Int64", "System.UInt64",
                "System.Single", "System.Double", "System.DateTime", "System.TimeSpan"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Both checks must pass: an mscorlib assembly and a listed name; e.g.
                // "System.String" throws SerializationException and ends the whole Deserialize
                // call.
                if (assemblyName == null || !assemblyName.StartsWith("mscorlib", StringComparison.Ordinal) ||
                    Array.IndexOf(AllowedTypeNames, typeName) < 0)
                    throw new SerializationException("Unexpected type in resource token arguments: " + typeName);
                return null;
            }
        }
    }
}
