using System;

// ReSharper disable once CheckNamespace
namespace Telsarel.Core.DataAccess.Annotations
{
  /// <summary>
  /// Indicates how method invocation affects content of the collection.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
  public sealed class CollectionAccessAttribute : Attribute
  {
    /// <summary>
    /// The access type is fixed when the attribute is applied, and AllowMultiple is false, so each
    /// member declares exactly one kind of access.
    /// </summary>
    public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
    {
      CollectionAccessType = collectionAccessType;
    }

    /// <summary>
    /// The private setter keeps the value read-only after construction.
    /// </summary>
    public CollectionAccessType CollectionAccessType { get; private set; }
  }
}
