using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Cynorix.ClrExtension.Common.Exceptions;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
using Cynorix.ClrExtension.Common.ObjectManagement.RemoteProxies;

namespace Cynorix.ClrExtension.Common.ObjectManagement
{
  /// <summary>
  /// The objects one side of the transport shares with the other. Local objects (and delegates) are handed
  /// out as object references; references of the other side become proxies (delegates for delegate types).
  /// Interface-typed and delegate-typed values cross by reference, other values as parameter carriers.
  /// Asynchronous calls: the caller's IAsyncResult is a <see cref="ClientAsyncResult"/> whose id travels in
  /// the method reference; the callee runs the Begin method with the callbacks of an
  /// <see cref="AsyncCallbackInterceptor"/> and keeps the real IAsyncResult under that id for End and Cancel.
  /// </summary>
  class ManagedObjectTable : IManagedObjectTable
  {
    static readonly TimeSpan BeginCompletionTimeout = TimeSpan.FromSeconds(30);

    readonly IGenericInvocation _remoteInvocation;
    readonly object _lock = new object();
    readonly Dictionary<Guid, object> _localObjects = new Dictionary<Guid, object>();
    readonly Dictionary<object, ObjectReference> _localReferences = new Dictionary<object, ObjectReference>();
    readonly Dictionary<Guid, object> _remoteObjects = new Dictionary<Guid, object>();
    readonly Dictionary<Guid, ClientAsyncResult> _pendingCalls = new Dictionary<Guid, ClientAsyncResult>();
    readonly Dictionary<Guid, IAsyncResult> _runningCalls = new Dictionary<Guid, IAsyncResult>();
    readonly Dictionary<object, int> _eventSubscriptions = new Dictionary<object, int>();
    readonly LocalInvoker _localInvocation;

    public ManagedObjectTable(IGenericInvocation remoteInvocation)
    {
      _remoteInvocation = remoteInvocation;
      _localInvocation = new LocalInvoker(this);
    }

    public IGenericInvocation LocalInvocation
    {
      get { return _localInvocation; }
    }

    public bool HasObjects
    {
      get
      {
        lock (_lock)
        {
          return _localObjects.Count + _remoteObjects.Count > 0;
        }
      }
    }

    public ObjectReference AddLocalObject<T>(T localObject)
    {
      return AddLocalObject(localObject, typeof(T));
    }

    public ObjectReference AddLocalObject(object localObject, Type interfaceType)
    {
      if (localObject == null)
      {
        return null;
      }

      var proxy = localObject as RemoteProxyBase;
      if (proxy != null)
      {
        // An object of the other side goes back as its own reference.
        return proxy.ObjectReference;
      }

      lock (_lock)
      {
        ObjectReference reference;
        if (!_localReferences.TryGetValue(localObject, out reference))
        {
          reference = new ObjectReference(interfaceType);
          _localReferences.Add(localObject, reference);
          _localObjects.Add(reference.Id, localObject);
        }

        return reference;
      }
    }

    public T GetObject<T>(ObjectReference reference) where T : class
    {
      if (reference == null)
      {
        return null;
      }

      lock (_lock)
      {
        object localObject;
        return _localObjects.TryGetValue(reference.Id, out localObject) ? localObject as T : null;
      }
    }

    public object GetOrAddRemoteObject(ObjectReference reference)
    {
      if (reference == null)
      {
        return null;
      }

      lock (_lock)
      {
        object existing;
        if (_localObjects.TryGetValue(reference.Id, out existing) || _remoteObjects.TryGetValue(reference.Id, out existing))
        {
          return existing;
        }

        Type type = TypeParser.GetType(reference.ImplementedInterface);
        if (type == null)
        {
          throw new RemoteCallException("Unknown type of remote object: " + reference.ImplementedInterface);
        }

        object remote;
        if (typeof(Delegate).IsAssignableFrom(type))
        {
          remote = CreateRemoteDelegate(reference, type);
        }
        else
        {
          var proxy = (RemoteProxyBase)typeof(DispatchProxy).GetMethod("Create").MakeGenericMethod(type, typeof(RemoteProxyBase)).Invoke(null, null);
          proxy.Attach(this, reference);
          remote = proxy;
        }

        _remoteObjects.Add(reference.Id, remote);
        return remote;
      }
    }

    public void Dispose()
    {
      lock (_lock)
      {
        _localObjects.Clear();
        _localReferences.Clear();
        _remoteObjects.Clear();
        _pendingCalls.Clear();
        _runningCalls.Clear();
        _eventSubscriptions.Clear();
      }
    }

    internal void ReleaseRemoteObject(RemoteProxyBase proxy)
    {
      lock (_lock)
      {
        if (!_remoteObjects.Remove(proxy.ObjectReference.Id))
        {
          return;
        }
      }

      _remoteInvocation.InvokeDispose(proxy.ObjectReference);
    }

    #region Calls to the other side

    internal object InvokeRemote(RemoteProxyBase proxy, MethodInfo method, object[] args)
    {
      ParameterInfo[] parameters = method.GetParameters();
      MethodType methodType = GetMethodType(method, parameters);
      var methodReference = new MethodReference(methodType, method.Name, parameters.Select(p => p.ParameterType.AssemblyQualifiedName), method.DeclaringType.AssemblyQualifiedName);
      var carriers = new ParameterCarrier[parameters.Length];
      ClientAsyncResult asyncCall = null;

      if (methodType == MethodType.AsyncBegin)
      {
        AsyncCallback callback = null;
        Delegate progress = null;
        object asyncState = null;
        for (int i = 0; i < parameters.Length; i++)
        {
          Type type = parameters[i].ParameterType;
          if (type == typeof(AsyncCallback))
          {
            callback = (AsyncCallback)args[i];
            // The state follows the callback; it stays on this side.
            asyncState = i + 1 < args.Length ? args[++i] : null;
          }
          else if (IsProgressCallback(type))
          {
            progress = (Delegate)args[i];
          }
          else
          {
            carriers[i] = Marshal(args[i], type);
          }
        }

        asyncCall = new ClientAsyncResult(Guid.NewGuid(), callback, progress, asyncState);
        methodReference.AsyncResultReference = asyncCall.Id;
        lock (_lock)
        {
          _pendingCalls.Add(asyncCall.Id, asyncCall);
        }
      }
      else if (methodType == MethodType.AsyncEnd || methodType == MethodType.AsyncCancel)
      {
        var call = args[0] as ClientAsyncResult;
        if (call == null)
        {
          throw new ArgumentException("The IAsyncResult was not returned by this object.", parameters[0].Name);
        }

        methodReference.AsyncResultReference = call.Id;
      }
      else
      {
        for (int i = 0; i < parameters.Length; i++)
        {
          carriers[i] = parameters[i].IsOut ? null : Marshal(args[i], parameters[i].ParameterType);
        }
      }

      InvokeResult result;
      try
      {
        result = _remoteInvocation.InvokeMethod(proxy.ObjectReference, methodReference, carriers);
      }
      catch
      {
        RemovePendingCall(asyncCall);
        throw;
      }

      if (result.Exception != null)
      {
        RemovePendingCall(asyncCall);
        throw ExceptionInfo.Resolve(result.Exception) ?? new RemoteCallException(result.Exception.Message);
      }

      if (methodType == MethodType.AsyncEnd)
      {
        RemovePendingCall((ClientAsyncResult)args[0]);
      }

      CopyByRefParameters(parameters, args, result.ByRefParameters);
      if (method.IsSpecialName && args.Length == 1 && args[0] is Delegate)
      {
        CountSubscription(method.Name, args[0]);
      }

      return asyncCall ?? Unmarshal(result.ReturnValue, method.ReturnType);
    }

    object InvokeRemoteDelegate(ObjectReference reference, MethodInfo invokeMethod, object[] args)
    {
      ParameterInfo[] parameters = invokeMethod.GetParameters();
      var carriers = parameters.Select((p, i) => Marshal(args[i], p.ParameterType)).ToArray();
      InvokeResult result = _remoteInvocation.InvokeMethod(reference, new MethodReference(MethodType.InvokeCallback), carriers);
      if (result.Exception != null)
      {
        throw ExceptionInfo.Resolve(result.Exception) ?? new RemoteCallException(result.Exception.Message);
      }

      return Unmarshal(result.ReturnValue, invokeMethod.ReturnType);
    }

    Delegate CreateRemoteDelegate(ObjectReference reference, Type delegateType)
    {
      MethodInfo invokeMethod = delegateType.GetMethod("Invoke");
      ParameterExpression[] parameters = invokeMethod.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
      Expression call = Expression.Call(
        Expression.Constant(this),
        typeof(ManagedObjectTable).GetMethod("InvokeRemoteDelegate", BindingFlags.Instance | BindingFlags.NonPublic),
        Expression.Constant(reference),
        Expression.Constant(invokeMethod),
        Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
      if (invokeMethod.ReturnType != typeof(void))
      {
        call = Expression.Convert(call, invokeMethod.ReturnType);
      }

      return Expression.Lambda(delegateType, call, parameters).Compile();
    }

    /// <summary>
    /// A handler registered for remote events stays registered while it is subscribed to any of them;
    /// after its last remove it is released, so it no longer keeps the table (and the surrogate) alive.
    /// </summary>
    void CountSubscription(string accessorName, object handler)
    {
      lock (_lock)
      {
        int count;
        _eventSubscriptions.TryGetValue(handler, out count);
        if (accessorName.StartsWith("add_", StringComparison.Ordinal))
        {
          _eventSubscriptions[handler] = count + 1;
        }
        else if (accessorName.StartsWith("remove_", StringComparison.Ordinal) && count > 0)
        {
          if (count > 1)
          {
            _eventSubscriptions[handler] = count - 1;
            return;
          }

          _eventSubscriptions.Remove(handler);
          ObjectReference reference;
          if (_localReferences.TryGetValue(handler, out reference))
          {
            _localReferences.Remove(handler);
            _localObjects.Remove(reference.Id);
          }
        }
      }
    }

    void RemovePendingCall(ClientAsyncResult call)
    {
      if (call != null)
      {
        lock (_lock)
        {
          _pendingCalls.Remove(call.Id);
        }
      }
    }

    #endregion

    #region Calls from the other side

    InvokeResult InvokeLocal(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
    {
      ParameterCarrier[] carriers = parameterCarriers != null ? parameterCarriers.ToArray() : new ParameterCarrier[0];
      try
      {
        if (method.MethodType == MethodType.AsyncCallback || method.MethodType == MethodType.AsyncProgress)
        {
          SignalPendingCall(target.Id, method.MethodType, carriers);
          return new InvokeResult(null, null);
        }

        object localObject;
        lock (_lock)
        {
          if (!_localObjects.TryGetValue(target.Id, out localObject))
          {
            throw new RemoteCallException("The object " + target + " is not registered.");
          }
        }

        var localDelegate = localObject as Delegate;
        if (localDelegate != null)
        {
          MethodInfo invokeMethod = localDelegate.GetType().GetMethod("Invoke");
          object[] delegateArgs = invokeMethod.GetParameters().Select((p, i) => Unmarshal(i < carriers.Length ? carriers[i] : null, p.ParameterType)).ToArray();
          return new InvokeResult(Marshal(localDelegate.DynamicInvoke(delegateArgs), invokeMethod.ReturnType), null);
        }

        return InvokeLocalMethod(localObject, target, method, carriers);
      }
      catch (TargetInvocationException e)
      {
        return new InvokeResult(ExceptionInfo.Create(e.InnerException ?? e));
      }
      catch (Exception e)
      {
        return new InvokeResult(ExceptionInfo.Create(e));
      }
    }

    InvokeResult InvokeLocalMethod(object localObject, ObjectReference target, MethodReference method, ParameterCarrier[] carriers)
    {
      Type interfaceType = TypeParser.GetType(method.Interface ?? target.ImplementedInterface);
      MethodInfo methodInfo = FindMethod(interfaceType, method);
      ParameterInfo[] parameters = methodInfo.GetParameters();
      var args = new object[parameters.Length];
      AsyncCallbackInterceptor interceptor = method.MethodType == MethodType.AsyncBegin
        ? new AsyncCallbackInterceptor(this, _remoteInvocation, method.AsyncResultReference)
        : null;

      for (int i = 0; i < parameters.Length; i++)
      {
        Type type = parameters[i].ParameterType;
        if (interceptor != null && type == typeof(AsyncCallback))
        {
          args[i] = interceptor.GetAsyncCallback();
        }
        else if (interceptor != null && type == typeof(ProgressCallback))
        {
          args[i] = interceptor.GetProgressCallback();
        }
        else if (interceptor != null && IsProgressCallback(type))
        {
          args[i] = interceptor.GetProgressCallback(type.GetGenericArguments()[0]);
        }
        else if ((method.MethodType == MethodType.AsyncEnd || method.MethodType == MethodType.AsyncCancel) && type == typeof(IAsyncResult))
        {
          args[i] = GetRunningCall(method.AsyncResultReference);
        }
        else
        {
          args[i] = Unmarshal(i < carriers.Length ? carriers[i] : null, type);
        }
      }

      object returnValue = methodInfo.Invoke(localObject, args);

      if (method.MethodType == MethodType.AsyncBegin)
      {
        lock (_lock)
        {
          _runningCalls[method.AsyncResultReference] = (IAsyncResult)returnValue;
          Monitor.PulseAll(_lock);
        }

        return new InvokeResult(null, null);
      }

      if (method.MethodType == MethodType.AsyncEnd)
      {
        lock (_lock)
        {
          _runningCalls.Remove(method.AsyncResultReference);
        }
      }

      var byRefParameters = parameters.Where(p => p.ParameterType.IsByRef).Select(p => Marshal(args[p.Position], p.ParameterType)).ToList();
      return new InvokeResult(Marshal(returnValue, methodInfo.ReturnType), byRefParameters.Count > 0 ? byRefParameters : null);
    }

    IAsyncResult GetRunningCall(Guid id)
    {
      lock (_lock)
      {
        // End may arrive while the Begin call is still returning (the callback came first).
        DateTime until = DateTime.UtcNow + BeginCompletionTimeout;
        IAsyncResult asyncResult;
        while (!_runningCalls.TryGetValue(id, out asyncResult))
        {
          if (DateTime.UtcNow > until)
          {
            throw new RemoteCallException("No asynchronous call is running under " + id + ".");
          }

          Monitor.Wait(_lock, 100);
        }

        return asyncResult;
      }
    }

    void SignalPendingCall(Guid id, MethodType methodType, ParameterCarrier[] carriers)
    {
      ClientAsyncResult call;
      lock (_lock)
      {
        if (!_pendingCalls.TryGetValue(id, out call))
        {
          throw new RemoteCallException("No asynchronous call is pending under " + id + ".");
        }
      }

      if (methodType == MethodType.AsyncCallback)
      {
        call.Complete();
      }
      else if (call.Progress != null)
      {
        call.Progress.DynamicInvoke(ParameterCarrier.Resolve(carriers[0], call.Progress.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType), call.AsyncState);
      }
    }

    #endregion

    #region Helpers

    static MethodType GetMethodType(MethodInfo method, ParameterInfo[] parameters)
    {
      if (method.IsSpecialName && method.Name.StartsWith("get_", StringComparison.Ordinal))
      {
        return MethodType.PropertyGet;
      }

      if (method.IsSpecialName && method.Name.StartsWith("set_", StringComparison.Ordinal))
      {
        return MethodType.PropertySet;
      }

      if (method.ReturnType == typeof(IAsyncResult) && parameters.Any(p => p.ParameterType == typeof(AsyncCallback)))
      {
        return MethodType.AsyncBegin;
      }

      if (parameters.Length == 1 && parameters[0].ParameterType == typeof(IAsyncResult))
      {
        if (method.Name.StartsWith("End", StringComparison.Ordinal))
        {
          return MethodType.AsyncEnd;
        }

        if (method.Name.StartsWith("Cancel", StringComparison.Ordinal))
        {
          return MethodType.AsyncCancel;
        }
      }

      return MethodType.SynchronousMethod;
    }

    static bool IsProgressCallback(Type type)
    {
      return type == typeof(ProgressCallback) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ProgressCallback<>));
    }

    static MethodInfo FindMethod(Type interfaceType, MethodReference method)
    {
      IEnumerable<Type> types = new[] { interfaceType }.Concat(interfaceType.GetInterfaces());
      foreach (Type type in types)
      {
        foreach (MethodInfo candidate in type.GetMethods())
        {
          if (candidate.Name == method.Name &&
              (method.ParameterTypes == null || candidate.GetParameters().Select(p => p.ParameterType.AssemblyQualifiedName).SequenceEqual(method.ParameterTypes)))
          {
            return candidate;
          }
        }
      }

      throw new RemoteCallException("Method " + method.Name + " not found on " + interfaceType + ".");
    }

    static bool IsPassedByReference(Type type)
    {
      return type.IsInterface || typeof(Delegate).IsAssignableFrom(type);
    }

    ParameterCarrier Marshal(object value, Type declaredType)
    {
      if (value == null)
      {
        return null;
      }

      Type type = declaredType.IsByRef ? declaredType.GetElementType() : declaredType;
      if (IsPassedByReference(type))
      {
        return new ParameterCarrier(AddLocalObject(value, type));
      }

      return ParameterCarrier.Create(value);
    }

    object Unmarshal(ParameterCarrier carrier, Type declaredType)
    {
      Type type = declaredType.IsByRef ? declaredType.GetElementType() : declaredType;
      if (carrier == null)
      {
        return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
      }

      return carrier.IsObjectReference ? GetOrAddRemoteObject(carrier.ResolveObjectReference()) : ParameterCarrier.Resolve(carrier, type);
    }

    static void CopyByRefParameters(ParameterInfo[] parameters, object[] args, IList<ParameterCarrier> byRefParameters)
    {
      if (byRefParameters == null)
      {
        return;
      }

      int index = 0;
      foreach (ParameterInfo parameter in parameters.Where(p => p.ParameterType.IsByRef))
      {
        args[parameter.Position] = index < byRefParameters.Count ? ParameterCarrier.Resolve(byRefParameters[index], parameter.ParameterType.GetElementType()) : null;
        index++;
      }
    }

    #endregion

    class LocalInvoker : IGenericInvocation
    {
      readonly ManagedObjectTable _table;

      public LocalInvoker(ManagedObjectTable table)
      {
        _table = table;
      }

      public InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
      {
        return _table.InvokeLocal(target, method, parameterCarriers);
      }

      public void InvokeDispose(ObjectReference target)
      {
        object localObject;
        lock (_table._lock)
        {
          if (!_table._localObjects.TryGetValue(target.Id, out localObject))
          {
            return;
          }

          _table._localObjects.Remove(target.Id);
          _table._localReferences.Remove(localObject);
        }

        var disposable = localObject as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }
  }
}
