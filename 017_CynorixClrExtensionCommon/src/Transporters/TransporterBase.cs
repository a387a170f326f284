/*
 * Matches requests to their responses over one channel. ExecuteSynchroneousRequest stamps a fresh
 * id, parks a PendingRequest in the table and blocks until OnResponse fills it or
 * FailPendingRequests wakes it. Incoming requests run HandleRequest on the thread pool, and any
 * exception is turned into an InternalErrorResponse. Attach must run before the first request.
 * Detach clears the channel and wakes every waiter, and since no response was stored, each waiting
 * call throws RemoteCallException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cynorix.ClrExtension.Common.Exceptions;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// One end of the transport between the surrogate client and the surrogate process. Either end sends
  /// requests and waits for their responses (matched by message id), and answers the requests of the
  /// other end on pool threads, so that a request may call back into the other end while it runs.
  /// </summary>
  internal abstract class TransporterBase : IDisposable
  {
    /// <summary>
    /// Static, so it is shared by every transporter; replacing it affects only channels created
    /// afterwards.
    /// </summary>
    internal static ITransportChannelProvider ChannelProvider = new NamedPipeChannelProvider();

    private readonly Dictionary<long, PendingRequest> _pendingRequests = new Dictionary<long, PendingRequest>();
    private ITransportChannel _channel;
    private long _lastMessageId;

    public abstract void Dispose();

    protected void Attach(ITransportChannel channel)
    {
      _channel = channel;
      // Only pipe channels expose Closed; for any other channel, waiters are woken only through
      // Detach or the FailPendingRequests calls of subclasses.
      var pipeChannel = channel as PipeTransportChannel;
      if (pipeChannel != null)
      {
        pipeChannel.Closed += FailPendingRequests;
      }

      channel.StartListening(OnRequest, OnResponse);
    }

    protected TResponse ExecuteSynchroneousRequest<TRequest, TResponse>(TRequest request)
      where TRequest : TransporterRequest
      where TResponse : TransporterResponse
    {
      // Read once into a local, so a concurrent Detach cannot null the channel partway through
      // this call.
      ITransportChannel channel = _channel;
      if (channel == null)
      {
        throw new InvalidOperationException("The transporter is not connected.");
      }

      // Ids start at 1 and are unique per transporter, even across threads.
      request.MessageId = Interlocked.Increment(ref _lastMessageId);
      var pending = new PendingRequest();
      lock (_pendingRequests)
      {
        // The entry is registered before sending; otherwise a quick response could arrive first,
        // OnResponse would drop it, and WaitOne would never return.
        _pendingRequests.Add(request.MessageId, pending);
      }

      try
      {
        channel.SendMessage(request);
        // There is no timeout: the wait ends only with a response or with FailPendingRequests.
        pending.Done.WaitOne();
      }
      finally
      {
        lock (_pendingRequests)
        {
          _pendingRequests.Remove(request.MessageId);
        }
      }

      if (pending.Response == null)
      {
        throw new RemoteCallException("The connection was closed before " + typeof(TRequest).Name + " was answered.");
      }

      var error = pending.Response as InternalErrorResponse;
      if (error != null)
      {
        // Resolve may return null; the call then throws RemoteCallException with the remote
        // message, or "Remote error" when no exception info came back.
        throw ExceptionInfo.Resolve(error.ExceptionInfo) ?? new RemoteCallException(error.ExceptionInfo != null ? error.ExceptionInfo.Message : "Remote error");
      }

      // Throws InvalidCastException if the other end answered with a different response type.
      return (TResponse)pending.Response;
    }

    protected abstract TransporterResponse HandleRequest(TransporterRequest request);

    private void OnRequest(TransporterRequest request)
    {
      ThreadPool.QueueUserWorkItem(delegate
      {
        TransporterResponse response;
        try
        {
          response = HandleRequest(request);
        }
        catch (Exception exception)
        {
          // An error is still answered, so the requesting side is not left waiting.
          response = new InternalErrorResponse(exception);
        }

        // Copies the request id so that OnResponse on the other end can find its waiter.
        response.MessageId = request.MessageId;
        ITransportChannel channel = _channel;
        try
        {
          if (channel != null)
          {
            channel.SendMessage(response);
          }
        }
        catch (IOException)
        {
          // The other end is gone; nobody waits for this response.
        }
        catch (ObjectDisposedException)
        {
        }
      });
    }

    private void OnResponse(TransporterResponse response)
    {
      lock (_pendingRequests)
      {
        PendingRequest pending;
        // A response whose waiter has already been removed is ignored.
        if (_pendingRequests.TryGetValue(response.MessageId, out pending))
        {
          pending.Response = response;
          pending.Done.Set();
        }
      }
    }

    protected void FailPendingRequests()
    {
      lock (_pendingRequests)
      {
        // Sets Done without a Response, so each woken waiter sees null and throws.
        foreach (PendingRequest pending in _pendingRequests.Values)
        {
          pending.Done.Set();
        }
      }
    }

    protected void Detach()
    {
      _channel = null;
      FailPendingRequests();
    }

    private sealed class PendingRequest
    {
      public readonly ManualResetEvent Done = new ManualResetEvent(false);

      public TransporterResponse Response;
    }
  }
}
