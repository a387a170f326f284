using System;
using System.Reflection;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.ObjectManagement.RemoteProxies
{
  /// <summary>
  /// Base of the proxies for objects of the other side. A proxy implements the interface named by its
  /// object reference (DispatchProxy builds the class); each member call is sent through the managed
  /// object table. Disposing the proxy releases the remote object.
  /// </summary>
  public class RemoteProxyBase : DispatchProxy, IDisposable
  {
    private ManagedObjectTable _table;

    /// <summary>Reference of the remote object this proxy stands for.</summary>
    public ObjectReference ObjectReference { get; private set; }

    internal void Attach(ManagedObjectTable table, ObjectReference objectReference)
    {
      _table = table;
      ObjectReference = objectReference;
    }

    public void Dispose()
    {
      _table.ReleaseRemoteObject(this);
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
      if (targetMethod.DeclaringType == typeof(IDisposable))
      {
        Dispose();
        return null;
      }

      return _table.InvokeRemote(this, targetMethod, args);
    }
  }
}
