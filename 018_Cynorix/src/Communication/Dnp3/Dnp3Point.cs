namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Datatype for a point value variant
	/// </summary>
	[DataContract]
	[KnownType( typeof( Dnp3ShortValue ) )]
	[KnownType( typeof( Dnp3IntValue ) )]
	[KnownType( typeof( Dnp3LongValue ) )]
	[KnownType( typeof( Dnp3ByteValue ) )]
	[KnownType( typeof( Dnp3UShortValue ) )]
	[KnownType( typeof( Dnp3UIntValue ) )]
	[KnownType( typeof( Dnp3ULongValue ) )]
	[KnownType( typeof( Dnp3FloatValue ) )]
	[KnownType( typeof( Dnp3DoubleValue ) )]
	[KnownType( typeof( Dnp3DateTimeValue ) )]
	[KnownType( typeof( Dnp3StringValue ) )]
	[KnownType( typeof( Dnp3BoolValue ) )]
	public abstract class Dnp3PointVariant
	{

		/// <summary>
		/// Returns the boxed value, letting callers read any variant without knowing its generic
		/// type.
		/// </summary>
		public abstract Object GetObject();

		/// <summary>
		/// Subclasses cast the argument to their own value type, so passing the wrong type fails at
		/// runtime rather than converting.
		/// </summary>
		public abstract void SetObject( Object value );

		/// <summary>
		/// The data type is fixed at construction and has a private setter, so each concrete
		/// subclass decides its own tag.
		/// </summary>
		protected Dnp3PointVariant( Dnp3DataType dataType )
		{
			DataType = dataType;
		}

		/// <summary>
		/// Get or set the datatype of the variant
		/// </summary>
		[DataMember]
		public Dnp3DataType DataType { get; private set; }
	}

	/// <summary>
	/// Datatype for a point value variant
	/// </summary>
	[DataContract]
	public abstract class Dnp3PointVariant<T> : Dnp3PointVariant
	{
		/// <summary>
		/// Each derived value class passes its matching Dnp3DataType here so DataType and Value's
		/// CLR type stay paired.
		/// </summary>
		protected Dnp3PointVariant( Dnp3DataType dataType ) : base( dataType )
		{
		}

		/// <summary>
		/// Get or set value of the point variant
		/// </summary>
		[DataMember]
		public T Value { get; set; }

		/// <summary>
		/// Get the object of the point value
		/// </summary>
		/// <returns>value</returns>
		public override Object GetObject()
		{
			// Value types are boxed here; for Dnp3StringValue an unset Value returns null.
			return Value;
		}

		/// <summary>
		/// Set the object of the point value
		/// </summary>
		/// <param name="value">the variant value</param>
		public override void SetObject( Object value )
		{
			// A direct unboxing cast: an Int32 passed to a Dnp3ShortValue throws
			// InvalidCastException instead of narrowing, and null throws for value-type T.
			Value = (T) value;
		}
	}

	/// <summary>
	/// Datatype for a Short point value
	/// </summary>
	[DataContract]
	public class Dnp3ShortValue : Dnp3PointVariant<Int16>
	{
		/// <summary>
		/// Each concrete variant also needs a KnownType entry on the base class so the serializer
		/// can read it back polymorphically.
		/// </summary>
		public Dnp3ShortValue() : base ( Dnp3DataType.Short )
		{
		}
	}

	/// <summary>
	/// Datatype for an Int point value
	/// </summary>
	[DataContract]
	public class Dnp3IntValue : Dnp3PointVariant<Int32>
	{
		public Dnp3IntValue() : base ( Dnp3DataType.Int )
		{
		}
	}

	/// <summary>
	/// Datatype for a Long point value
	/// </summary>
	[DataContract]
	public class Dnp3LongValue : Dnp3PointVariant<Int64>
	{
		public Dnp3LongValue() : base ( Dnp3DataType.Long )
		{
		}
	}

	/// <summary>
	/// Datatype for a Byte point value
	/// </summary>
	[DataContract]
	public class Dnp3ByteValue : Dnp3PointVariant<Byte>
	{
		public Dnp3ByteValue() : base ( Dnp3DataType.Byte )
		{
		}
	}

	/// <summary>
	/// Datatype for a UShort point value
	/// </summary>
	[DataContract]
	public class Dnp3UShortValue : Dnp3PointVariant<UInt16>
	{
		public Dnp3UShortValue() : base ( Dnp3DataType.UShort )
		{
		}
	}

	/// <summary>
	/// Datatype for a UInt point value
	/// </summary>
	[DataContract]
	public class Dnp3UIntValue : Dnp3PointVariant<UInt32>
	{
		public Dnp3UIntValue() : base ( Dnp3DataType.UInt )
		{
		}
	}
	
	/// <summary>
	/// Datatype for a ULong point value
	/// </summary>
	[DataContract]
	public class Dnp3ULongValue : Dnp3PointVariant<UInt64>
	{
		public Dnp3ULongValue() : base ( Dnp3DataType.ULong )
		{
		}
	}

	/// <summary>
	/// Datatype for a Float point value
	/// </summary>
	[DataContract]
	public class Dnp3FloatValue : Dnp3PointVariant<Single>
	{
		public Dnp3FloatValue() : base ( Dnp3DataType.Float )
		{
		}
	}

	/// <summary>
	/// Datatype for a Double point value
	/// </summary>
	[DataContract]
	public class Dnp3DoubleValue : Dnp3PointVariant<Double>
	{
		public Dnp3DoubleValue() : base ( Dnp3DataType.Double )
		{
		}
	}

	/// <summary>
	/// Datatype for a DateTime point value
	/// </summary>
	[DataContract]
	public class Dnp3DateTimeValue : Dnp3PointVariant<DateTime>
	{
		public Dnp3DateTimeValue() : base ( Dnp3DataType.DateTime )
		{
		}
	}

	/// <summary>
	/// Datatype for a String point value
	/// </summary>
	[DataContract]
	public class Dnp3StringValue : Dnp3PointVariant<string>
	{
		public Dnp3StringValue() : base ( Dnp3DataType.String )
		{
		}
	}

	/// <summary>
	/// Datatype for a Bool point value
	/// </summary>
	[DataContract]
	public class Dnp3BoolValue : Dnp3PointVariant<Boolean>
	{
		public Dnp3BoolValue() : base ( Dnp3DataType.Bool )
		{
		}
	}
}
