using System;
using System.IO;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    /// <summary>
    /// Callback invoked for each path during model traversal.
    /// </summary>
    public delegate void PathAction(ElementPath path);
    public delegate void FunctionRef();
    public delegate T FunctionRef<out T>();

    /// <summary>
    /// Element type
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Nothing is the result for a path that names neither a node nor a value.
        /// </summary>
        Nothing,
        Node,
        Value,
    }

    /// <summary>
    /// Storage class
    /// </summary>
    public enum StorageClass
    {
        /// <summary>
        /// How long an element's data is expected to persist.
        /// </summary>
        Static,
        Dynamic,
        Volatile,
    }

    /// <summary>
    /// Defines type info.
    /// </summary>
    public interface ITypeInfo
    {
        /// <summary>
        /// Gets the type id.
        /// </summary>
        string TypeId { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is mutable.
        /// </summary>
        /// <value><c>true</c> if this instance is mutable; otherwise, <c>false</c>.</value>
        bool IsMutableType { get; }


        /// <summary>
        /// Creates the deep copy.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        object CreateDeepCopy(object value);

        /// <summary>
        /// Ares the equals.
        /// </summary>
        /// <param name="value1">The value1.</param>
        /// <param name="value2">The value2.</param>
        /// <returns></returns>
        bool AreEquals(object value1, object value2);

        /// <summary>
        /// Writes the type to the stream.
        /// </summary>
        /// <param name="value">An instance of valid value of this type</param>
        /// <param name="outStream">A valid, writable data stream</param>
        void WriteValueToStream(object value, Stream outStream);

        /// <summary>
        /// Reads the object from the stream.
        /// </summary>
        /// <param name="inStream">A valid, readable data stream.</param>
        /// <returns>An instance of a valid value for this type, or null if the data stream was not properly formed</returns>
        object ReadValueFromStream(Stream inStream);

        /// <summary>
        /// Determines if the value is valid for the provided constraints
        /// </summary>
        /// <param name="value">The value to be validated</param>
        /// <param name="constraints">The constraints to validate the value against</param>
        /// <exception cref="InvalidCastException">If the provided value or constraints not of a type valid for this type</exception>
        /// <exception cref="InvalidTypeException">If the value is not valid for the provided constraints</exception>
        void Validate(object value, object constraints);

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <param name="constraints">The constraints.</param>
        /// <returns></returns>
        object GetDefaultValue(object constraints);

        /// <summary>
        /// Converts the value to it's string representation.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        string ToString(object value);
    }
}
