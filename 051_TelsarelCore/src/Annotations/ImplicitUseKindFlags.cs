using System;

// ReSharper disable once CheckNamespace
namespace Telsarel.Core.Annotations
{
    // http://services.jetbrains.com/annotations/src/JetBrains/Annotations/AssertionConditionType.cs
    /// <summary>
    /// Specifies condition type
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>Specified value should be true.</summary>
        IS_TRUE = 0,
        /// <summary>Specified value should be false.</summary>
        IS_FALSE = 1,
        /// <summary>Specified value should be null.</summary>
        IS_NULL = 2,
        /// <summary>Specified value should be not null.</summary>
        IS_NOT_NULL = 3
    }

    // http://services.jetbrains.com/annotations/src/JetBrains/Annotations/CollectionAccessType.cs
    /// <summary>
    /// Specifies types of implicit usage for collection object constructor
    /// and <see cref="Type"/> fields initialization.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>Nothing happens with collection content.</summary>
        None = 0,
        /// <summary>Get some read actions with collection content.</summary>
        Read = 1,
        /// <summary>
        /// Some actions which modifies existent collection content.
        /// </summary>
        ModifyExistingContent = 2,
        /// <summary>Add or remove elements.</summary>
        UpdatedContent = 4 | ModifyExistingContent
    }

    // http://services.jetbrains.com/annotations/src/JetBrains/Annotations/ImplicitUseKindFlags.cs
    /// <summary>
    /// This enumeration is made as set of flags because value of annotated object
    /// can be marked either as accessible (field, property, method) or instantiated (class).
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Access, assignment and instantiation with fixed constructor signature.</summary>
        Default = 7,
        /// <summary>Field, property or method is maybe read, write or call directly.</summary>
        Access = 1,
        /// <summary>Field and property value is maybe assigned and field is maybe read.</summary>
        Assign = 1 << 1,
        /// <summary>Class is maybe instantiated by runtime or other tools with a fixed constructor signature.</summary>
        InstantiatedWithFixedConstructorSignature = 1 << 2,
        /// <summary>Class is maybe instantiated by runtime or other tools.</summary>
        InstantiatedNoFixedConstructorSignature = 1 << 3
    }

    // http://services.jetbrains.com/annotations/src/JetBrains/Annotations/ImplicitUseTargetFlags.cs
    /// <summary>
    /// <see cref="ImplicitUseKindFlags"/> can be applied with some of the following flags or without.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>Annotation is applied to object itself.</summary>
        Default = 1,
        /// <summary>Annotation is applied to object itself.</summary>
        Itself = Default,
        /// <summary>Annotation is applied to all object members.</summary>
        Members = 1 << 1,
        /// <summary>
        /// Annotation is applied to a case, if object itself and all object members usages are equal.
        /// </summary>
        WithMembers = Itself | Members,
    }
}
