using System;

namespace SydaRio.DtmManager.StaticFunction
{
  /// <summary>
  /// Indicates all classes that are decorated with this attribute provide a method that provides an
  /// <see cref="IFdtStaticFunctionDescription4"/> object. Such a class must provide a public method that is decorated
  /// with the <see cref="StaticFuncDescCreationAttribute"/> attribute and must be a static method with no parameters which
  /// returns an <see cref="IFdtStaticFunctionDescription4"/> object.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class StaticFuncDescProviderAttribute : Attribute {

    /// <summary>
    /// Gets or sets the name of the static function package.
    /// </summary>
    public string Name { get; set; }
  }
}
