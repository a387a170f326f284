using System;

namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    ///     Describes conditions which are always true inside a method.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// The values are fixed from zero, so code that stores or compares them as numbers keeps
        /// working if members are reordered.
        /// </summary>
        IS_TRUE = 0,

        IS_FALSE = 1,

        IS_NULL = 2,

        IS_NOT_NULL = 3
    }

    /// <summary>
    ///     Describes how a method accesses a collection passed as the argument.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        ///     Method does not use or modify content of the collection.
        /// </summary>
        None = 0,

        /// <summary>
        ///     Method only reads content of the collection.
        /// </summary>
        Read = 1,

        /// <summary>
        ///     Method only changes content of the collection but does not replace the reference.
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        ///     Method can change the content of the collection and replace it with different one.
        /// </summary>
        UpdatedContent = 6
    }

    /// <summary>
    ///     Provides default rules for the ImplicitlyUsedObject attribute.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        ///     Default ImplicitlyUsedObject attribute assigned to a type.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        ///     Field|Property dereferenced.
        /// </summary>
        Access = 1,

        /// <summary>
        ///     Field|Property value assigned.
        /// </summary>
        Assign = 2,

        /// <summary>
        ///     Any public constructor is marked as used.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     Any constructor is marked as used.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    ///     Specifies what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is Itself, so unless Members is set only the marked element counts as used.
        /// </summary>
        Default = Itself,

        Itself = 1,

        /// <summary>
        ///     Members of attributed type are also considered as used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Combines both flags; value 3.
        /// </summary>
        WithMembers = Itself | Members
    }
}
