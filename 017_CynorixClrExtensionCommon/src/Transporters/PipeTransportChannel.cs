/*
 * Derived classes supply the connected Stream, and StartListening stores the callbacks. The
 * listener thread starts then if the stream exists; otherwise the derived class starts it later by
 * calling StartListenerThread. SendMessage may run on any thread, while the callbacks run on the
 * listener thread. Closed is raised when the loop ends.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Carries transporter messages over a pipe stream: each message is packaged in a
  /// <see cref="TransporterEnvelope"/>, binary serialized and written with its length in front. A
  /// listener thread reads the messages and hands requests and responses to the callbacks.
  /// </summary>
  internal abstract class PipeTransportChannel : ITransportChannel
  {
    internal const string PipeNamePrefix = "Cynorix.ClrExtension.";

    /// <summary>
    /// Keeps the length prefix and payload of one message together when several threads send at
    /// once.
    /// </summary>
    private readonly object _writeLock = new object();
    private Action<TransporterRequest> _requestCallback;
    private Action<TransporterResponse> _responseCallback;
    private Thread _listener;

    /// <summary>Raised when the other end closed the pipe.</summary>
    public event Action Closed;

    protected abstract Stream Stream { get; }

    public void SendMessage(TransporterMessage message)
    {
      byte[] data;
      using (var buffer = new MemoryStream())
      {
        // Serializing into memory first yields the length for the prefix and keeps serialization
        // outside the lock.
        new BinaryFormatter().Serialize(buffer, TransporterEnvelope.Package(message));
        data = buffer.ToArray();
      }

      lock (_writeLock)
      {
        Stream stream = Stream;
        if (stream == null)
        {
          throw new IOException("The channel is not connected.");
        }

        // The prefix is four bytes from BitConverter, read back by BitConverter.ToInt32 in Listen;
        // for a 300-byte payload, 4 + 300 bytes are written.
        stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
        stream.Write(data, 0, data.Length);
        stream.Flush();
      }
    }

    public void StartListening(Action<TransporterRequest> requestCallback, Action<TransporterResponse> responseCallback)
    {
      _requestCallback = requestCallback;
      _responseCallback = responseCallback;
      // With no stream yet (no connection), the thread is started later through
      // StartListenerThread.
      if (Stream != null)
      {
        StartListenerThread();
      }
    }

    public abstract void Dispose();

    protected void StartListenerThread()
    {
      // No listener may start before the callbacks are set, and a second call does not start
      // another thread.
      if (_requestCallback == null || _listener != null)
      {
        return;
      }

      // A background thread does not keep the process alive.
      _listener = new Thread(Listen) { Name = "ClrExtension transport listener", IsBackground = true };
      _listener.Start();
    }

    private void Listen()
    {
      Stream stream = Stream;
      try
      {
        var formatter = new BinaryFormatter { Binder = new EnvelopeBinder() };
        byte[] header = new byte[4];
        // A false result means the stream ended, even partway through a header or body, and ends
        // the loop.
        while (ReadExactly(stream, header))
        {
          byte[] data = new byte[BitConverter.ToInt32(header, 0)];
          if (!ReadExactly(stream, data))
          {
            break;
          }

          TransporterMessage message;
          using (var buffer = new MemoryStream(data))
          {
            message = ((TransporterEnvelope)formatter.Deserialize(buffer)).Unpackage();
          }

          // Anything that is not a request is cast to a response. The next message is read only
          // after the callback returns.
          var request = message as TransporterRequest;
          if (request != null)
          {
            _requestCallback(request);
          }
          else
          {
            _responseCallback((TransporterResponse)message);
          }
        }
      }
      catch (IOException)
      {
      }
      catch (ObjectDisposedException)
      {
      }

      // Reached after the stream ends or the pipe breaks or is disposed; other exceptions end the
      // thread without raising Closed.
      OnClosed();
    }

    protected virtual void OnClosed()
    {
      Closed?.Invoke();
    }

    private static bool ReadExactly(Stream stream, byte[] buffer)
    {
      int offset = 0;
      while (offset < buffer.Length)
      {
        // Read may return fewer bytes than asked, so the loop continues; zero means end of stream.
        int read = stream.Read(buffer, offset, buffer.Length - offset);
        if (read <= 0)
        {
          return false;
        }

        offset += read;
      }

      return true;
    }

    /// <summary>
    /// Admits only the envelope and its binary manager, as SendMessage writes them; the binary data they
    /// carry is left to the binary manager's own binder.
    /// </summary>
    private sealed class EnvelopeBinder : SerializationBinder
    {
      private readonly SerializationBinder _binaryDataBinder = new BinaryManager.ByteListBinder();

      public override Type BindToType(string assemblyName, string typeName)
      {
        if (typeName == typeof(TransporterEnvelope).FullName)
        {
          return typeof(TransporterEnvelope);
        }

        if (typeName == typeof(BinaryManager).FullName)
        {
          return typeof(BinaryManager);
        }

        // Any other type name is decided by the binary manager's binder.
        return _binaryDataBinder.BindToType(assemblyName, typeName);
      }
    }
  }
}
