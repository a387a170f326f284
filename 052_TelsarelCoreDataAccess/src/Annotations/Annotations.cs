using System;
using JetBrains.Annotations;

namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    /// Indicates that all members of the marked type or assembly are implicitly treated as never being null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class ImplicitNotNullAttribute : Attribute { }
    /// <summary>
    /// Indicates that the marked parameter takes the name of one of the caller's parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute { }
    /// <summary>
    /// Indicates whether the marked element should be localized.
    /// 
    /// Usage:
    /// <c>
    /// [LocalizationRequiredAttribute(true)]
    /// class Foo {
    ///   string str = "my string"; // Warning: Localizable string
    /// }
    /// </c>
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Chains to the bool constructor, so the attribute without an argument means localization
        /// is required.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }
        /// <summary>
        /// These attributes hold no logic. Any effect comes from code that reads them through
        /// reflection or static analysis.
        /// </summary>
        public LocalizationRequiredAttribute(bool required)
        {
            // The private setter fixes the value at construction, as attribute arguments are
            // constants.
            Required = required;
        }

        /// <summary>
        /// Determines whether symbol can be localized
        /// </summary>
        public bool Required { get; private set; }
    }
    /// <summary>
    /// Indicates that values of the marked type should not be compared with equality operators.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }
    /// <summary>
    /// Applied to an attribute, specifies a base type that every type marked
    /// with that attribute has to derive from.
    /// </summary>

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// The class is itself marked with BaseTypeRequired(typeof(Attribute)). This declares that
        /// every type carrying it must derive from Attribute. A null argument contradicts its
        /// NotNull marker.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            // Stored as given. No check for null or for a type that is not a class is made here.
            BaseType = baseType;
        }

        /// <summary>
        /// Read-only after construction, like the other attribute properties in this file.
        /// </summary>
        [NotNull]
        public Type BaseType { get; private set; }
    }
    /// <summary>
    /// Indicates that the marked parameter (e.g. a delegate or an enumerable)
    /// is fully handled while the method runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute { }
    /// <summary>
    /// Indicates that a method does not make any observable state changes.
    /// The same as <c>System.Diagnostics.Contracts.PureAttribute</c>
    /// 
    /// Usage:
    /// <c>
    /// [Pure] private int Multiply(int x, int y) { return x * y; }
    /// 
    /// public void Foo() {
    ///   const int a = 2, b = 2;
    ///   Multiply(a, b); // Waring: Return value of pure method is not used
    /// }
    /// </c>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute { }
    /// <summary>
    /// Marks a method as a source template that can be used for code completion.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SourceTemplateAttribute : Attribute { }
    /// <summary>
    /// Specifies a macro for a parameter of a source template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class MacroAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the macro expression.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Gets or sets which occurrence of the target parameter is editable.
        /// </summary>
        public int Editable { get; set; }

        /// <summary>
        /// Gets or sets the name of the target parameter.
        /// </summary>
        public string Target { get; set; }
    }
    /// <summary>
    /// URL formats, supported by ASP.NET MVC.
    /// </summary>
    /// <seealso cref="string.Format(System.IFormatProvider,string,object[])"/>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Format is a composite format string in the sense of string.Format. AllowMultiple lets an
        /// assembly declare several such formats.
        /// </summary>
        public AspMvcMasterLocationFormatAttribute(string format)
        {
            // Stored as given. The placeholders are not checked here.
            Format = format;
        }

        public string Format { get; private set; }
    }
    /// <summary>
    /// Indicates that the marked parameter represents ASP.NET MVC Master.
    /// </summary>
    /// <seealso cref="AspMvcMasterLocationFormatAttribute"/>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }
    /// <summary>
    /// Indicates that the marked parameter represents ASP.NET MVC model type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { }
    /// <summary>
    /// Indicates that the marked parameter represents ASP.NET MVC partial view name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Suppresses view errors for the marked class or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSuppressViewErrorAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET MVC display template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET MVC editor template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET MVC template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET view name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET view component name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET view component view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentViewAttribute : Attribute { }
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is ASP.NET action.
    /// For example, a action parameters name for <c>RedirectToAction(...)</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that the marked parameter is a Razor section name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class RazorSectionAttribute : Attribute { }
}
