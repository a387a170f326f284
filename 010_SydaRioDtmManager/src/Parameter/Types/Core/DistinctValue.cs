namespace SydaRio.DtmManager.Parameter.Types.Core
{
	using System;
	using System.Collections.Generic;
	using SydaRio.DtmManager.Globalization;

	/// <summary>
	/// Base class for distinct values.
	/// </summary>
	public abstract class DistinctValue
	{
		/// <summary>
		/// Gets the Value.
		/// </summary>
		/// <returns>the value</returns>
		public abstract object GetValue();

		/// <summary>
		/// Compares to another distinct value.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>
		/// 	<c>true</c> if this distinct value is equal than the other; otherwise, <c>false</c>.
		/// </returns>
		public abstract bool CompareTo(DistinctValue other);

		/// <summary>
		/// Initializes a new instance of the <see cref="DistinctValue"/> class.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="caption">The caption.</param>
		protected DistinctValue(int index, ResourceToken caption)
		{
			// Index and caption are fixed at construction and have only private setters.
			Index = index;
			Caption = caption;
		}

		/// <summary>
		/// Gets the caption.
		/// </summary>
		/// <value>
		/// The caption.
		/// </value>
		public ResourceToken Caption { get; private set;  }

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>
		/// The index.
		/// </value>
		public int Index { get; private set;  }

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>
		/// The tag.
		/// </value>
		public object Tag { get; set; }
	}

	/// <summary>
	/// Implementation of a distinct value for a specific type.
	/// </summary>
	/// <typeparam name="TValueType">The type of the value type.</typeparam>
	public class DistinctValue<TValueType> : DistinctValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DistinctValue{TValueType}"/> class.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="value">The value.</param>
		/// <param name="caption">The caption.</param>
		public DistinctValue(int index, TValueType value, ResourceToken caption) : base(index, caption)
		{
			this.Value = value;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public TValueType Value { get; private set; }
		#region Implementation of DistinctValue<TValueType>

		/// <summary>
		/// Gets the Value.
		/// </summary>
		/// <returns>the value</returns>
		public override object GetValue()
		{
			return this.Value;
		}

		/// <summary>
		/// Compares to another distinct value.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>
		/// 	<c>true</c> if this distinct value is equal than the other; otherwise, <c>false</c>.
		/// </returns>
		public override bool CompareTo(DistinctValue other)
		{
			// A distinct value of another generic type is never equal, even if the boxed values
			// would match.
			var castedOther = other as DistinctValue<TValueType>;
			if(castedOther == null) {return false;}
			// Casting other.GetValue() cannot fail here, because the line above already ensured
			// other is a DistinctValue of the same type.
			var v = (TValueType) other.GetValue();
			// Values are compared with the default equality comparer for the type.
			if(!EqualityComparer<TValueType>.Default.Equals(v, this.Value)) { return false; }
			// Captions are compared by value, so equal text held in a different token instance
			// does not make the values unequal.
			if(!Equals(other.Caption, this.Caption)) { return false; }
			// Index and Tag are not compared, so entries that differ only in those count as equal.
			return true;
		}

		#endregion
	}
}
