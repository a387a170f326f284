using System;
using JetBrains.Annotations;

// ReSharper disable CheckNamespace
namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    /// Indicates that the marked method is assertion method, i.e. it halts the control flow if
    /// one of the conditions is satisfied. To set the condition, mark one of the parameters with 
    /// <see cref="AssertionConditionAttribute"/> attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class AssertionMethodAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public AssertionMethodAttribute()
        {
        }
    }

    /// <summary>
    /// Indicates the condition parameter of the assertion method. The method itself should be
    /// marked by [<see cref="AssertionMethodAttribute"/>] attribute. The mandatory argument of 
    /// the attribute is the assertion type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// The condition type is fixed at construction and can't be changed afterwards, so one
        /// parameter carries exactly one condition.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            ConditionType = conditionType;
        }

        /// <summary>
        /// The setter is private, so the value read back is always the one passed to the
        /// constructor.
        /// </summary>
        public AssertionConditionType ConditionType { get; private set; }
    }

    /// <summary>
    /// Specifies assertion type. If the assertion method argument satisfies the condition,
    /// then the execution continues. Otherwise, execution is assumed to be halted
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Marked parameter should be evaluated to true
        /// </summary>
        IS_TRUE = 0,
        /// <summary>
        /// Marked parameter should be evaluated to false
        /// </summary>
        IS_FALSE = 1,
        /// <summary>
        /// Marked parameter should be evaluated to null value
        /// </summary>
        IS_NULL = 2,
        /// <summary>
        /// Marked parameter should be evaluated to not null value
        /// </summary>
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// Indicates that the marked method unconditionally terminates control flow execution.
    /// For example, it could unconditionally throw exception
    /// </summary>
    [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TerminatesProgramAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public TerminatesProgramAttribute()
        {
        }
    }

    /// <summary>
    /// Indicates that method is pure LINQ method, with postponed enumeration (like Enumerable.Select,
    /// .Where). This annotation allows inference of [InstantHandle] annotation for parameters
    /// of delegate type by analyzing LINQ method chains.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LinqTunnelAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public LinqTunnelAttribute()
        {
        }
    }

    /// <summary>
    /// Indicates that IEnumerable, passed as parameter, is not enumerated. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NoEnumerationAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor 
        public NoEnumerationAttribute()
        {
        }
    }

    /// <summary>
    /// Indicates that parameter is regular expression pattern.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RegexPatternAttribute : Attribute
    {
        /// <summary>
        /// Has no body and no arguments; the attribute only marks a parameter and carries no data
        /// of its own.
        /// </summary>
        public RegexPatternAttribute()
        {
        }
    }

    /// <summary>
    /// Marks a type that behaves like an items control in XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlItemsControlAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public XamlItemsControlAttribute()
        {
        }
    }

    /// <summary>
    /// Marks a property that holds the item binding of an items control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public XamlItemBindingOfItemsControlAttribute()
        {
        }
    }

    /// <summary>
    /// AllowMultiple is set, so a class may declare several child control types, one per tag name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspChildControlTypeAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are marked NotNull, but the constructor stores them without any check.
        /// </summary>
        public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType)
        {
            TagName = tagName;
            ControlType = controlType;
        }

        /// <summary>
        /// Set only in the constructor; the private setter keeps it read-only from outside.
        /// </summary>
        [NotNull]
        public string TagName { get; private set; }

        [NotNull]
        public Type ControlType { get; private set; }
    }

    /// <summary>
    /// May be placed on a property or a method, but carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class AspDataFieldAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public AspDataFieldAttribute()
        {
        }
    }

    /// <summary>
    /// The plural form of the data field marker; it is also data-free and allowed on properties and
    /// methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class AspDataFieldsAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public AspDataFieldsAttribute()
        {
        }
    }

    /// <summary>
    /// Applies to properties only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspMethodPropertyAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public AspMethodPropertyAttribute()
        {
        }
    }

    /// <summary>
    /// AllowMultiple lets one class list several required attributes, each in its own instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspRequiredAttributeAttribute : Attribute
    {
        /// <summary>
        /// The name is stored as given and is not checked for null or empty.
        /// </summary>
        public AspRequiredAttributeAttribute([NotNull] string attribute)
        {
            Attribute = attribute;
        }

        [NotNull]
        public string Attribute { get; private set; }
    }

    /// <summary>
    /// Applies to properties only; the single flag is fixed at construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspTypePropertyAttribute : Attribute
    {
        public bool CreateConstructorReferences { get; private set; }

        /// <summary>
        /// The flag is read-only after construction because the setter is private.
        /// </summary>
        public AspTypePropertyAttribute(bool createConstructorReferences)
        {
            CreateConstructorReferences = createConstructorReferences;
        }
    }

    /// <summary>
    /// Assembly-level and repeatable, so one assembly can import several namespaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorImportNamespaceAttribute : Attribute
    {
        public RazorImportNamespaceAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// Assembly-level and repeatable; each instance pairs one type name with one field name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorInjectionAttribute : Attribute
    {
        /// <summary>
        /// Both strings are stored without checks, even though they are annotated NotNull.
        /// </summary>
        public RazorInjectionAttribute([NotNull] string type, [NotNull] string fieldName)
        {
            Type = type;
            FieldName = fieldName;
        }

        [NotNull]
        public string Type { get; private set; }

        [NotNull]
        public string FieldName { get; private set; }
    }

    /// <summary>
    /// Assembly-level and repeatable, one directive per instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorDirectiveAttribute : Attribute
    {
        public RazorDirectiveAttribute([NotNull] string directive)
        {
            Directive = directive;
        }

        [NotNull]
        public string Directive { get; private set; }
    }

    /// <summary>
    /// Applies to methods only and carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorHelperCommonAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public RazorHelperCommonAttribute()
        {
        }
    }

    /// <summary>
    /// Applies to properties only and carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RazorLayoutAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public RazorLayoutAttribute()
        {
        }
    }

    /// <summary>
    /// Applies to methods only, like the general write-method marker that follows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteLiteralMethodAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public RazorWriteLiteralMethodAttribute()
        {
        }
    }

    /// <summary>
    /// Applies to methods only and carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public RazorWriteMethodAttribute()
        {
        }
    }

    /// <summary>
    /// Applies to parameters only and carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public RazorWriteMethodParameterAttribute()
        {
        }
    }
}
