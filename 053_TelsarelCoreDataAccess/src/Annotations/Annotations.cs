using System;
using JetBrains.Annotations;

namespace Telsarel.Core.DataAccess.Annotations
{
  /// <summary>
  /// ReSharper annotation
  /// For ASP.Net MVC / Razor Pages:
  /// This annotation allows ReSharper code inspection against razor views
  /// that use sections. By applying this annotation to sections defined in
  /// custom base view types, you will prevent "unresolved section" code
  /// inspections when those bases are used and sections are referenced in views.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class RazorSectionAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Describes how a method, constructor or property access affects the content of a collection.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class CollectionAccessAttribute : Attribute
  {
    /// <summary>
    /// The access type is fixed at construction; the private setter keeps it read-only for callers,
    /// as attribute arguments are.
    /// </summary>
    public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
    {
      CollectionAccessType = collectionAccessType;
    }

    public CollectionAccessType CollectionAccessType { get; private set; }
  }

  /// <summary>
  /// ReSharper annotation
  /// Indicates that the marked method is an assertion method which halts control flow
  /// if one of its asserted conditions is met.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class AssertionMethodAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Marks the parameter of an assertion method that holds the asserted condition.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AssertionConditionAttribute : Attribute
  {
    /// <summary>
    /// The condition type is fixed when the attribute is applied to the parameter and cannot be
    /// changed afterwards.
    /// </summary>
    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      ConditionType = conditionType;
    }

    public AssertionConditionType ConditionType { get; private set; }
  }

  /// <summary>
  /// ReSharper annotation
  /// Indicates that the marked method unconditionally terminates control flow execution.
  /// </summary>
  [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class TerminatesProgramAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Indicates that a method is a pure LINQ method with postponed enumeration
  /// which does not execute the delegates passed to it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class LinqTunnelAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Indicates that the enumerable passed as the marked parameter is not enumerated.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class NoEnumerationAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Indicates that the marked parameter is a regular expression pattern
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RegexPatternAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked type as an XAML ItemsControl.<br/>
  /// <example><code>
  /// [XamlItemsControl]
  /// public class MyItemsControl : ItemsControl { }
  /// </code></example>
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class XamlItemsControlAttribute : Attribute
  { }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked property as an XAML item binding.<br/>
  /// <example><code>
  /// [XamlItemsControl]
  /// public class MyItemsControl : ItemsControl {
  ///   [XamlItemBindingOfItemsControl]
  ///   public Type MyItemProperty { get; set; }
  /// }
  /// </code></example>
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked class as accepting child controls of the given type for the given tag name in ASP.Net Web Forms markup.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class AspChildControlTypeAttribute : Attribute
  {
    /// <summary>
    /// Both arguments are marked not null; the constructor stores them as given and does not check
    /// them.
    /// </summary>
    public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType) {
      TagName = tagName;
      ControlType = controlType;
    }

    [NotNull]
    public string TagName { get; private set; }

    [NotNull]
    public Type ControlType { get; private set; }
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked method as a ASP.Net Web Forms DataBinding function, such as eval or xpath
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked method as a ASP.Net Web Forms DataBinding function, such as eval or xpath
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldsAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked property as a ASP.Net Web Forms DataBinding property causing methods
  /// annotated with AspDataField or AspDataFields to be considered, such as Container.DataItem
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspMethodPropertyAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Internal attribute used to create common ReSharper markup for ASP.Net Web Forms server controls
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class AspRequiredAttributeAttribute : Attribute
  {
    /// <summary>
    /// The attribute name is stored as given; AllowMultiple lets one class carry several required
    /// attributes.
    /// </summary>
    public AspRequiredAttributeAttribute([NotNull] string attribute)
    {
      Attribute = attribute;
    }

    [NotNull]
    public string Attribute { get; private set; }
  }

  /// <summary>
  /// ReSharper annotation
  /// Identifies the marked property as a ASP.Net Web Forms Type property, valid values being
  /// the fully qualified type names or partial type names in the context of the ASPX markup
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspTypePropertyAttribute : Attribute
  {
    /// <summary>
    /// The private setter makes the flag read-only once the attribute is applied.
    /// </summary>
    public bool CreateConstructorReferences { get; private set; }

    public AspTypePropertyAttribute(bool createConstructorReferences)
    {
      CreateConstructorReferences = createConstructorReferences;
    }
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally and indicates that the assembly defines a Razor injected property.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class RazorInjectionAttribute : Attribute
  {
    /// <summary>
    /// The type and field name are stored as given; AllowMultiple lets one assembly declare several
    /// injected properties.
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
  /// ReSharper annotation
  /// Used internally and indicates that the assembly defines a Razor directive.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class RazorDirectiveAttribute : Attribute
  {
    /// <summary>
    /// The directive is stored as given; AllowMultiple lets one assembly declare several
    /// directives.
    /// </summary>
    public RazorDirectiveAttribute([NotNull] string directive)
    {
      Directive = directive;
    }

    [NotNull]
    public string Directive { get; private set; }
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally. Indicates a Razor helper that renders raw string. In ASP.Net MVC, return type is MvcHtmlString.<br/>
  /// <example><code>
  /// [RazorHelperCommon]
  /// public static MvcHtmlString APrettyButton(this HtmlHelper html, string text) { ... }
  /// 
  /// &lt;!-- Generates unencoded button HTML   - @Html.APrettyButton("Good to see you") -&gt;
  /// </code></example>
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorHelperCommonAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally and indicates that the property is referring to a Razor layout (master page).
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class RazorLayoutAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally and indicates that the marked method writes literal content in Razor.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteLiteralMethodAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally and indicates that the marked method writes content in Razor.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteMethodAttribute : Attribute
  {
  }

  /// <summary>
  /// ReSharper annotation
  /// Used internally and indicates that the parameter receives the content written by a Razor write method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RazorWriteMethodParameterAttribute : Attribute
  {
  }

  /// <summary>
  /// Applies to every target kind, unlike the other annotations here, which each restrict their
  /// targets.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class NoReorder : Attribute
  {
  }
}
