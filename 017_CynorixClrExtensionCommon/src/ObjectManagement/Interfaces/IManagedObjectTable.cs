using System;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.ObjectManagement.Interfaces
{
  /// <summary>
  /// The objects one side shares with the other: local objects handed out by reference, and proxies for
  /// the references the other side handed in.
  /// </summary>
  public interface IManagedObjectTable : IDisposable
  {
    /// <summary>Calls members of this side's local objects for requests of the other side.</summary>
    IGenericInvocation LocalInvocation { get; }

    /// <summary>True while local objects or proxies of remote objects are registered.</summary>
    bool HasObjects { get; }

    /// <summary>Registers a local object under interface <typeparamref name="T"/>; the same object keeps its reference.</summary>
    ObjectReference AddLocalObject<T>(T localObject);

    /// <summary>Returns the local object of a reference, or null.</summary>
    T GetObject<T>(ObjectReference reference) where T : class;

    /// <summary>Returns the proxy for a reference of the other side (the same proxy each time), or the local object when the reference is one of ours.</summary>
    object GetOrAddRemoteObject(ObjectReference reference);
  }
}
