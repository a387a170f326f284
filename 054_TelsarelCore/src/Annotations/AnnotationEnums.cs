using System;
namespace Telsarel.Core.Annotations
{
    /// <summary>
    /// Specifies which type of source code usage the entity declaration is implicitly used for.
    /// If the entity is a class, methods also will be considered as used.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines the three flags, giving the value 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary> Only entity marked with attribute considered used. </summary>
        Access = 1,
        /// <summary> Indicates implicit assignment to a member. </summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary> Indicates implicit instantiation of a type. </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default and Itself are the same value, 1.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary> Members of the type marked with the attribute are considered used. </summary>
        Members = 2,
        /// <summary> The entity and its members are considered used. </summary>
        WithMembers = Itself | Members
    }

    public enum AssertionConditionType
    {
        /// <summary> Indicates that the marked parameter should be evaluated to true. </summary>
        IS_TRUE = 0,
        /// <summary> Indicates that the marked parameter should be evaluated to false. </summary>
        IS_FALSE = 1,
        /// <summary> Indicates that the marked parameter should be evaluated to null value. </summary>
        IS_NULL = 2,
        /// <summary> Indicates that the marked parameter should be evaluated to not null value. </summary>
        IS_NOT_NULL = 3,
    }

    [Flags]
    public enum CollectionAccessType
    {
        /// <summary> Method does not use or modify content of the collection. </summary>
        None = 0,
        /// <summary> Method only reads content of the collection but does not modify it. </summary>
        Read = 1,
        /// <summary> Method can change content of the collection but does not add new elements. </summary>
        ModifyExistingContent = 2,
        /// <summary><c>UpdatedContent</c> includes <c>ModifyExistingContent</c>.
        /// Method can add new elements to the collection. </summary>
        UpdatedContent = ModifyExistingContent | 4,
    }
}
