using System;

namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    /// Specifies the details of an implicitly used symbol.
    /// </summary>
    [Flags] 
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Specifies the default value.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Specifies that itself is marked implicitly as used.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Specifies that members accessed from the type which has been marked as implicitly used are also used implicitly.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Specifies that the type which has been marked as implicitly used and its members have been used implicitly.
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Specifies the details of an implicitly used symbol.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines Access, Assign and InstantiatedWithFixedConstructorSignature, giving the value
        /// 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        /// Only entity marked with attribute considered used.
        /// </summary>
        Access = 1,
        /// <summary>
        /// Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
