using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{
    /// <summary>
    /// An <see cref="ITypeInfo"/> for a <see cref="ReferencePath"/>.
    /// <para />
    /// Multiple instances of ReferenceType should be instantiated to differentiate different reference types.
    /// e. g.
    /// <code>
    /// var ReferenceTypeLocal = new ReferenceType&lt;string&gt;(); // either instantiate one for static use...
    /// 
    /// public class MyReferences {
    ///     public static readonly ReferenceType&lt;int&gt; ReferenceTypeIdInt = new ReferenceType&lt;int&gt;(); // ... or instantiate one for each Id-Type as static member
    /// }
    /// 
    /// IkernelBuilder builder = new DataKernel[...];
    ///      ISubnetRegistration mySubnet = builder.AddSubnet(passwordProtector);
    /// 
    /// // I. Register ReferenceType &lt;int&gt; for the existing Subnet "mySubnet" 
    /// var idType = new ReferenceType&lt;int&gt;();
    /// builder.AddTypeResolver(mySubnet, idType);
    /// 
    /// // II. Register ReferenceType &lt;int&gt; for a singe parameter
    /// ElementPath pathMyOtherReference = ElementPath.Parse("myContainer/MyOtherReference");
    /// Builder.PathResolver.AssignType(pathParamterint, idType);
    /// </code>
    /// </summary>
    /// <typeparam name="TIdType">The Id Type for the elements references are based on.</typeparam>
    public partial class ReferenceType<TIdType> : ITypeInfo
    {
        /// <summary>Gets the type id.</summary>
        /// <value>Returns the namespace qualified name of this class.</value>
        public string TypeId
        {
            get
            {
                // The full name includes the generic argument, so ReferenceType<int> and
                // ReferenceType<string> get different type ids.
                return GetType().FullName;
            }
        }

        /// <summary>Gets a value indicating whether this instance is mutable.</summary>
        /// <value><c>false</c> - References are immutable.</value>
        public bool IsMutableType
        {
            // ReferencePath instances are never changed after construction. Every Add returns a
            // new instance.
            get { return false; }
        }

        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        /// <param name="value1">The value1.</param>
        /// <param name="value2">The value2.</param>
        /// <returns>bool true if equals, false otherwise.</returns>
        /// <exception cref="System.ArgumentException">Thrown if <paramref name="value1"/> or <paramref name="value2"/> is not a <see cref="ReferencePath"/>.</exception>
        public bool AreEquals(object value1, object value2)
        {
            if (!(value1 is ReferencePath))
            {
                throw new ArgumentException("Not a ReferencePath", "value1");
            }

            if (!(value2 is ReferencePath))
            {
                throw new ArgumentException("Not a ReferencePath", "value2");
            }

            // Reference identity is checked first. Otherwise the result depends on
            // ReferencePath.Equals, which this class does not override, so distinct instances
            // compare as different.
            return value1 == value2 || value1.Equals(value2);
        }

        /// <summary>
        /// Checks whether a value is valid within the given constraint.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        /// <param name="constraints">The constraint against which <paramref name="value"/> is checked.</param>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="value"/> is not a ReferencePath.</exception>
        public void Validate(object value, object constraints)
        {
            // Only the runtime type is checked. The constraints argument is not used.
            if (!(value is ReferencePath))
            {
                throw new ArgumentException("Not a ReferencePath", "value");
            }
        }

        /// <summary>
        /// Returns an object that may serve as a default value for this type within the given constraints.
        /// </summary>
        /// <param name="constraints">The constraints to create/return the object for.</param>
        /// <returns>
        /// An object that reflects a default value that can be assumed within the given <paramref name="constraints"/>.
        /// If the <paramref name="constraints"/> do not provide memory to store any date or cannot provide any other way to specify a default
        /// value suitable for the given <paramref name="constraints"/>, this method shall return <c>null</c>.<para />
        /// 
        /// If <paramref name="constraints"/> is a ReferencePath it is returned. Else <see cref="ReferencePath.EmptyPath"/>
        /// is returned.
        /// </returns>
        public object GetDefaultValue(object constraints)
        {
            if (constraints is ReferencePath)
            {
                // A ReferencePath given as constraints serves as the default value itself.
                return constraints;
            }

            // Any other constraints, including null, give the shared EmptyPath instance.
            return ReferencePath.EmptyPath; //// default path is the root path
        }

        /// <summary>
        /// Returns a string representation of the given <see cref="ReferencePath"/>.
        /// </summary>
        /// <param name="value">An object that shall be represented as string object.</param>
        /// <returns>The string representation of an object of this type.</returns>
        /// <exception cref="System.ArgumentException">Thrown when <paramref name="value"/> is not a ReferencePath..</exception>
        public string ToString(object value)
        {
            if (!(value is ReferencePath))
            {
                throw new ArgumentException("Not a ReferencePath", "value");
            }

            return value.ToString();
        }
    }
}
