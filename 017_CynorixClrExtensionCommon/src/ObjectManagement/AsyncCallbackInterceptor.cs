/*
 * Builds delegates that forward asynchronous completion and progress notifications to a peer
 * through IGenericInvocation. Every forwarded call targets an ObjectReference made from the
 * interceptor's Guid and the assembly-qualified name of IAsyncResult, so the peer can match it to
 * its pending operation. Completion goes out as an AsyncCallback method reference with no
 * parameters. Progress goes out as AsyncProgress with the progress info wrapped in a single
 * ParameterCarrier. For a progress info type known only at run time, a closed generic helper is
 * built by reflection so the delegate has the matching ProgressCallback<T> signature.
 */
using System;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;

namespace Cynorix.ClrExtension.Common.ObjectManagement
{
  /// <summary>
  /// Provides delegates for remote asynchronous callbacks
  /// </summary>
  class AsyncCallbackInterceptor
  {
    readonly ManagedObjectTable _managedObjectTable;
    readonly IGenericInvocation _remoteInvocation;
    /// <summary>
    /// Object id of every reference sent back to the peer; the local IAsyncResult passed to a
    /// callback is never sent, only this Guid identifies it.
    /// </summary>
    readonly Guid _asyncResultReference;

    public AsyncCallbackInterceptor(ManagedObjectTable managedObjectTable, IGenericInvocation remoteInvocation, Guid id)
    {
      _managedObjectTable = managedObjectTable;
      _remoteInvocation = remoteInvocation;
      _asyncResultReference = id;
    }

    public AsyncCallback GetAsyncCallback()
    {
      // The method group converts to an AsyncCallback bound to this instance, so each returned
      // delegate carries this instance's Guid and invocation target.
      return AsyncCallback;
    }

    public Delegate GetProgressCallback()
    {
      return new ProgressCallback(ProgressCallback);
    }

    public Delegate GetProgressCallback(Type progressInfoType)
    {
      // MakeGenericType closes the helper over the runtime type, and Activator uses its implicit
      // parameterless constructor; casting to the non-generic base lets GetDelegate be called
      // without knowing T statically.
      var progressCallbackImpl = (ProgressCallbackImpl)Activator.CreateInstance(typeof(ProgressCallbackImpl<>).MakeGenericType(progressInfoType));
      return progressCallbackImpl.GetDelegate(_asyncResultReference, _remoteInvocation);
    }

    abstract class ProgressCallbackImpl
    {
      public abstract Delegate GetDelegate(Guid asyncInvokeId, IGenericInvocation remoteInvocation);
    }

    class ProgressCallbackImpl<TProgressInfo> : ProgressCallbackImpl
    {
      /// <summary>
      /// Set only in GetDelegate, which is also the only way to obtain the delegate, so both fields
      /// are filled before the callback can run.
      /// </summary>
      Guid _asyncInvokeId;
      IGenericInvocation _remoteInvocation;

      public override Delegate GetDelegate(Guid asyncInvokeId, IGenericInvocation remoteInvocation)
      {
        _asyncInvokeId = asyncInvokeId;
        _remoteInvocation = remoteInvocation;
        return new ProgressCallback<TProgressInfo>(ProgressCallback);
      }

      /// <summary>
      /// asyncState is not forwarded; only the progress info crosses to the peer.
      /// </summary>
      void ProgressCallback(ProgressInfo<TProgressInfo> progressInfo, object asyncState)
      {
        var method = new MethodReference(MethodType.AsyncProgress, null);
        var asyncResultObjectReference = new ObjectReference(_asyncInvokeId, typeof(IAsyncResult).AssemblyQualifiedName);
        var progressInfoParameterCarrier = ParameterCarrier.Create(progressInfo);
        var parameterCarriers = new[] { progressInfoParameterCarrier };
        // The InvokeResult returned by the peer is discarded.
        _remoteInvocation.InvokeMethod(asyncResultObjectReference, method, parameterCarriers);
      }
    }

    void ProgressCallback(ProgressInfo progressInfo, object asyncState)
    {
      var method = new MethodReference(MethodType.AsyncProgress, null);
      var asyncResultObjectReference = new ObjectReference(_asyncResultReference, typeof(IAsyncResult).AssemblyQualifiedName);
      
      var progressInfoParameterCarrier = ParameterCarrier.Create(progressInfo);
      var parameterCarriers = new[] { progressInfoParameterCarrier };
      _remoteInvocation.InvokeMethod(asyncResultObjectReference, method, parameterCarriers);
    }
    
    void AsyncCallback(IAsyncResult asyncResult)
    {
      // prevent silly calls
      if (asyncResult == null) throw new ArgumentNullException(nameof(asyncResult));

      // prepare invoke on asyncCallback
      var method = new MethodReference(MethodType.AsyncCallback, null);
      var asyncResultObjectReference = new ObjectReference(_asyncResultReference, typeof(IAsyncResult).AssemblyQualifiedName);

      // call client with the operation end
      _remoteInvocation.InvokeMethod(asyncResultObjectReference, method, null);
    }
  }
}
