/*
 * Describes a method to invoke by kind, name, optional parameter type names and optional interface
 * name. The shorter constructors chain to the four-argument one, passing null for what they omit.
 * Name, parameter types, kind and interface are fixed after construction, while the async result
 * reference and reverse object reference stay settable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class MethodReference
	{
		public MethodReference(MethodType methodType)
			: this(methodType, null, (IEnumerable<string>)null, null)
		{
		}

		public MethodReference(MethodType methodType, string name)
			: this(methodType, name, (IEnumerable<string>)null, null)
		{
		}

		public MethodReference(MethodType methodType, string name, IEnumerable<string> parameterTypes)
			: this(methodType, name, parameterTypes, null)
		{
		}

		public MethodReference(MethodType methodType, string name, IEnumerable<string> parameterTypes, string interfaceName)
		{
			this.MethodType = methodType;
			this.Name = name;
			// The input is copied into a read-only list, so later changes to the caller's sequence
			// do not show here; null stays null rather than becoming an empty list.
			this.ParameterTypes = parameterTypes != null
				? new List<string>(parameterTypes).AsReadOnly()
				: null;
			this.Interface = interfaceName;
		}

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public ReadOnlyCollection<string> ParameterTypes { get; private set; }

		[DataMember]
		public MethodType MethodType { get; private set; }

		[DataMember]
		public string Interface { get; private set; }

		[DataMember]
		public Guid AsyncResultReference { get; set; }

		[DataMember]
		public ObjectReference ReverseObjectReference { get; set; }

		public override string ToString()
		{
			// A null name prints as empty, so a nameless reference formats as the method type
			// followed by " []".
			string name = this.Name ?? string.Empty;
			return string.Format(
				CultureInfo.InvariantCulture,
				"{0} [{1}]",
				this.MethodType,
				name);
		}
	}
}
