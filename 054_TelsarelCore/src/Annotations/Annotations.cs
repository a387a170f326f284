using System;

#pragma warning disable 1591

// ReSharper disable InheritdocConsiderUsage

#region ReSharper.Annotations

namespace Telsarel.Core.Annotations
{
    /// <summary>
    /// ASP.NET MVC attribute. Specifies a location format for master views.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The format string is stored exactly as given, with no check for null or empty. Attribute
        /// arguments must be compile-time constants, so each value is fixed where the attribute is
        /// applied.
        /// </summary>
        public AspMvcMasterLocationFormatAttribute(string format)
        {
            Format = format;
        }

        /// <summary>
        /// Only the constructor assigns Format, so a reader always sees the value written in the
        /// attribute usage. AllowMultiple lets an assembly carry several instances, each with its
        /// own format; nothing here orders or merges them.
        /// </summary>
        public string Format { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked parameter is an ASP view master name.
    /// </summary>
    /// <example><code>
    /// [AspMvcMaster("BeautifulMaster")]
    /// public string Index() {
    ///   return View();
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is a model type.
    /// </summary>
    /// <example><code>
    /// [AspMvcModelType] Type someType
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter is an ASP partial view name.
    /// </summary>
    /// <example><code>
    /// [AspMvcPartialView] Type someType
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Suppresses view error checking for the marked class or method.
    /// </summary>
    /// <example><code>
    /// [AspMvcSuppressViewError]
    /// public void Method() {
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSuppressViewErrorAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is a display template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is an editor template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is a template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter or method is a view name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is a view component name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter or method is a view component view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentViewAttribute : Attribute
    {
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked property or parameter is an action selector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    {
    }

    /// <summary>
    /// Razor attribute. Indicates that the marked parameter or method is a Razor section. 
    /// </summary>
    /// <example><code>
    /// [RazorSection, AspMvcSuppressViewError]
    /// public void Foo() { RenderSection("scripts"); }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class RazorSectionAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates how method, constructor invocation or property access
    /// over collection type affects content of the collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public sealed class CollectionAccessAttribute : Attribute
    {
        /// <summary>
        /// Any CollectionAccessType value is accepted, including a number cast to the enum that
        /// matches no named member; nothing is validated here.
        /// </summary>
        public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
        {
            CollectionAccessType = collectionAccessType;
        }

        /// <summary>
        /// Set once by the constructor; the private setter keeps it read-only to code outside this
        /// class.
        /// </summary>
        public CollectionAccessType CollectionAccessType { get; private set; }
    }

    /// <summary>
    /// Indicates that method is pure LINQ method, with postponed enumeration (like Enumerable.Select,
    /// .Where). This annotation allows inference of [InstantHandle] annotation for parameters
    /// of delegate type by analyzing LINQ method chains.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LinqTunnelAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates some kind of assertion. It allows specifying condition refering
    /// to argument of marked method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AssertionMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates some kind of assertion.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// The condition type is stored unchecked, so an undefined enum value cast from a number is
        /// kept as it is.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            ConditionType = conditionType;
        }

        /// <summary>
        /// The constructor is the only writer; outside this class the value can only be read.
        /// </summary>
        public AssertionConditionType ConditionType { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked method terminates control flow execution when the specified parameter meets the specified condition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    public sealed class TerminatesProgramAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the enumerable passed as the marked parameter is not enumerated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NoEnumerationAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter should be a regular expression pattern.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RegexPatternAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked class is an items control in XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlItemsControlAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked property is the item binding of an items control in XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter or method is a ASP.NET data source or similar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter or method is a collection or similar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldsAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked property holds a method name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspMethodPropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter or method is a Type or builder or similar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspTypePropertyAttribute : Attribute
    {
        /// <summary>
        /// Whether constructor references should be created.
        /// </summary>
        public bool CreateConstructorReferences { get; private set; }

        /// <summary>
        /// There is no parameterless constructor, so every use must pass the flag explicitly;
        /// [AspTypeProperty] with no argument does not compile.
        /// </summary>
        public AspTypePropertyAttribute(bool createConstructorReferences)
        {
            // Because the argument is mandatory, a false value is always an explicit choice at the
            // usage site, never a default.
            CreateConstructorReferences = createConstructorReferences;
        }
    }

    /// <summary>
    /// Specifies what common Razor class is described by help-method
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorHelperCommonAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked property is a Razor layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RazorLayoutAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked method writes a literal to the Razor output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteLiteralMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked method writes to the Razor output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Specifies that parameter of a method has equivalent meaning to a type dedicated to write text
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    {
    }

    /// <summary>
    /// Unlike the other attributes here, it has no summary and no Attribute suffix, so it is
    /// applied by its full name, [NoReorder]. It carries no data, and AttributeTargets.All lets it
    /// mark any code element; its presence is the only information it gives.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoReorder : Attribute
    {
    }
}

#endregion
