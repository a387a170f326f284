using System;

namespace SydaRio.DtmManager.StaticFunction {

  /// <summary>
  /// Indicates all methods that are decorated with this attribute represent a DTM static function that
  /// can be found by the host and can be created by the <see cref="IFdtStaticFunctionDescription4.CreateFunction"/>
  /// method.
  /// </summary>
  [AttributeUsage( AttributeTargets.Method, Inherited = false )]
  public class StaticFuncDescCreationAttribute : Attribute {
    
    /// <summary>
    /// Gets or sets the name of the static function.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wether the static function represents the main entry function 
    /// of the DTM. At least one method needs to be marked as the main entry function.
    /// </summary>
    public bool IsMainEntry { get; set; }
  }
}
