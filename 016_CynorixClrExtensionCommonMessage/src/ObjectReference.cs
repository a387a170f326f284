/*
 * Identifies a remote object by a Guid plus the assembly-qualified name of the interface it
 * implements. The parameterless constructor gives Guid.Empty, the Type constructor draws a fresh
 * Guid, and the third takes both values as given. ObjectReferenceEqualityComparer compares only
 * the Guid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class ObjectReference
	{
		private Guid _id;

		public ObjectReference()
		{
			this.Id = Guid.Empty;
		}

		public ObjectReference(Type interfaceType)
		{
			if (interfaceType == null)
			{
				throw new ArgumentNullException("interfaceType");
			}

			this.Id = Guid.NewGuid();
			this.ImplementedInterface = interfaceType.AssemblyQualifiedName;
		}

		public ObjectReference(Guid id, string implementedInterface)
		{
			this.Id = id;
			this.ImplementedInterface = implementedInterface;
		}

		[DataMember]
		public Guid Id
		{
			get { return this._id; }
			private set { this._id = value; }
		}

		[DataMember]
		public string ImplementedInterface { get; private set; }

		public override string ToString()
		{
			return string.Format(
				CultureInfo.InvariantCulture,
				"ObjectReference[{0},{1}]",
				this.Id,
				this.ImplementedInterface);
		}
	}

	public class ObjectReferenceEqualityComparer : IEqualityComparer<ObjectReference>
	{
		public bool Equals(ObjectReference x, ObjectReference y)
		{
			// Any null operand yields false, so even two nulls never compare equal.
			if (x == null || y == null)
			{
				return false;
			}
			else
			{
				return x.Id == y.Id;
			}
		}

		public int GetHashCode(ObjectReference obj)
		{
			// Null cannot be hashed; matching Equals, only the Id contributes to the hash.
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			else
			{
				return obj.Id.GetHashCode();
			}
		}
	}
}
