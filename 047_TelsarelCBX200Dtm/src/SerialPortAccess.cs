namespace Telsarel.CBX200.Dtm
{
    using Communication;
    using Cynorix.Dtm.CommonComponent.Contract;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Linq;
    using System.Management;
    using System.Threading;
    using Telsarel.Dtm.Common;

    /// <summary>
    /// Implements the serial interface.
    /// </summary>
    public class SerialPortAccess : ICommunicationInterface
    {
        private readonly SerialPort _serialPort;
        private bool _doNotSubscribeToSerialPortEvents;
        private ManagementEventWatcher _usbAttachEventWatcher;
        private ManagementEventWatcher _usbDetachEventWatcher;
        private bool m_isSerialPortOpen;
        private readonly IDtmLogger _logger;
        public delegate void SerialPortDetachEventHandler();
        public event SerialPortDetachEventHandler SerialPortDetached;
        public delegate void CbxComPortAvailabilityChangedEventHandler(IList<string> availablePorts);
        public event CbxComPortAvailabilityChangedEventHandler CbxComPortAvailabilityChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortAccess" /> class.
        /// </summary>
        /// <param name="logger">custom log handler</param>
        public SerialPortAccess(IDtmLogger logger)
        {
            // Initialize or instantiate serialportAccess instance and WMI objects.
            _logger = logger;
            _serialPort = new SerialPort();
            // Both WMI watchers must exist before subscribing, or the Start calls below are
            // skipped.
            try
            {
                AddInsetUSBHandler();
                AddRemoveUSBHandler();
            }
            catch (NotImplementedException)
            {
                // No WMI here (Mono): the watchers stay null, so no USB plug notifications arrive.
            }
            _doNotSubscribeToSerialPortEvents = false;
            // USB and pin-change notifications are active from construction.
            SubScribeToSerialPortEvents();
            m_isSerialPortOpen = false;
        }

        /// <summary>
        /// Closes the serial port.
        /// </summary>
        public void CloseComPort()
        {
            // The flag is cleared before closing so the USB handlers stop treating the port as in
            // use.
            m_isSerialPortOpen = false;
            _serialPort.Close();
            // The pause gives the driver time to release the port before it is reopened.
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Configures the communication parameters for Com port.
        /// </summary>
        /// <param name="baudRate">Baud rate.</param>
        /// <param name="readTimeOut">Read Timeout.</param>
        /// <param name="stopBits">Stop bits.</param>
        /// <param name="parity">Parity.</param>
        /// <param name="rtsEnable">RTS enable.</param>
        /// <param name="dtrEnable">DTR enable.</param>
        public void ConfigureComPort(int baudRate, int readTimeOut, StopBits stopBits, Parity parity, bool rtsEnable, bool dtrEnable)
        {
            _serialPort.BaudRate = baudRate;
            _serialPort.ReadTimeout = readTimeOut;
            _serialPort.StopBits = stopBits;
            _serialPort.Parity = parity;
            _serialPort.RtsEnable = rtsEnable;
            _serialPort.DtrEnable = dtrEnable;
        }

        /// <summary>
        /// Disables subscription to available serial COM ports
        /// </summary>
        /// <param name="subStatus">disable serial port event subscription</param>
        public void DoNoSubscribeToSerialPortEvents(bool subStatus)
        {
            // The flag is stored first so that handlers already running also see the new state.
            _doNotSubscribeToSerialPortEvents = subStatus;
            if (subStatus)
            {
                UnSubScribeToSerialPortEvents();
            }
            else
            {
                SubScribeToSerialPortEvents();
            }
        }

        /// <summary>
        /// Gets the available COM port connected to the device.
        /// </summary>
        /// <returns> available COm port</returns>
        public IEnumerable<string> FindAvailableComPorts()
        {
            return CbxDevices.GetPorts();
        }

        /// <summary>
        /// Gets the serial port object.
        /// </summary>
        /// <returns> serial port object</returns>
        public SerialPort GetConfiguredSerialPort()
        {
            // Null signals that no port is open; callers use this to decide whether to offer the
            // current port.
            return _serialPort.IsOpen ? _serialPort : null;
        }

        /// <summary>
        /// indicates whether serial port is open or not
        /// </summary>
        /// <returns>true if serial port is open</returns>
        public bool IsComPortOpen()
        {
            return _serialPort.IsOpen;
        }

        /// <summary>
        /// Opens the serial port.
        /// </summary>
        /// <param name="portName">Name of the port to open.</param>
        public void OpenComPort(string portName)
        {
            try
            {
                if (!_serialPort.IsOpen)
                {
                    // The port name can be set only while the port is closed, which this check
                    // guarantees.
                    _serialPort.PortName = portName;
                    Thread.Sleep(100);
                    _serialPort.Open();
                }
            }
            catch (Exception)
            {
                // One retry after a failed open; a second failure propagates.
                if (!_serialPort.IsOpen)
                {
                    _serialPort.PortName = portName;
                    Thread.Sleep(100);
                    _serialPort.Open();
                }
            }
            finally
            {
                // Set in finally, so the flag reads true even when both attempts fail.
                m_isSerialPortOpen = true;
            }
        }

        /// <summary>
        /// Gets or sets Transaction time out.
        /// </summary>
        public uint TransactionTimeOut { get; set; }

        /// <summary>
        /// Gets or sets Interchar time out
        /// </summary>
        public uint IntercharTimeOut { get; set; }

        /// <summary>
        /// Gets or sets After Write Delay
        /// </summary>
        public int AfterWriteDelay { get; set; }

        /// <summary>
        /// Gets or sets Transaction Retry Count.
        /// </summary>
        public uint TransactionRetryCount { get; set; }

        /// <summary>
        /// Reads the byte array from the unit.
        /// </summary>
        /// <param name="readBuffer">Read buffer.</param>
        /// <param name="offSet">Offset.</param>
        /// <param name="count">Count.</param>
        /// <returns>Status of read.</returns>
        public int Read(byte[] readBuffer, int offSet, int count)
        {
            return _serialPort.Read(readBuffer, offSet, count);
        }

        /// <summary>
        /// Reads the next byte from the serial driver.
        /// </summary>
        /// <returns>Byte read from the serial port.</returns>
        public int ReadByte()
        {
            return _serialPort.ReadByte();
        }

        /// <summary>
        /// Set serial port read time out.
        /// </summary>
        /// <param name="timeOut">serial port read timeout.</param>
        public void SetReadTimeOut(int timeOut)
        {
            _serialPort.ReadTimeout = timeOut;
        }

        /// <summary>
        /// Subscribes to serial port event
        /// </summary>
        public void SubScribeToSerialPortEvents()
        {
            _usbAttachEventWatcher?.Start();
            _usbDetachEventWatcher?.Start();

            // Subscribing more than once adds the handler again, so pin events would fire several
            // times.
            _serialPort.PinChanged += new SerialPinChangedEventHandler(PinChanged);
        }

        /// <summary>
        /// Unsubscribes to serial port event.
        /// </summary>
        public void UnSubScribeToSerialPortEvents()
        {
            _usbAttachEventWatcher?.Stop();
            _usbDetachEventWatcher?.Stop();
            _serialPort.PinChanged -= new SerialPinChangedEventHandler(PinChanged);
        }

        /// <summary>
        /// Write data to the device via serial interface.
        /// </summary>
        /// <param name="writeData">Data to be written.</param>
        /// <param name="offSet">Offset.</param>
        /// <param name="count">Count of bytes to be written.</param>        
        public void Write(byte[] writeData, int offSet, int count)
        {
            // Stale bytes are discarded before writing so the next read sees only this command's
            // reply.
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            _serialPort.Write(writeData, offSet, count);
            // The delay after writing lets the device start replying before a read begins.
            Thread.Sleep(AfterWriteDelay);
        }

        /// <summary>
        /// Subscribes to insert USB event by creating EventWatcher to observe and
        /// send event notifications when Win32 USB Controller device instance created
        /// </summary>
        private void AddInsetUSBHandler()
        {
            // creates WMIScope for USB detect instance request
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;

            // creates WMIquery for USB detect instance request
            WqlEventQuery query = new WqlEventQuery();
            query.EventClassName = "__InstanceCreationEvent";
            // WMI polls once per second, so USB changes are noticed up to a second late.
            query.WithinInterval = new TimeSpan(0, 0, 1);
            query.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";

            // creates WATCHERobject for USB detect instance request
            _usbAttachEventWatcher = new ManagementEventWatcher(scope, query);

            // handles Watcherevent to detect USB instance created.
            _usbAttachEventWatcher.EventArrived += new EventArrivedEventHandler(UsbAdded);
        }

        /// <summary>
        /// Subscribes to remove USB event by creating EventWatcher to observe and
        /// send event notifications when Win32 USB Controller device instance removed
        /// </summary>
        private void AddRemoveUSBHandler()
        {
            // creates WMIScope for USB removeinstance request
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;

            // creates WMIquery for USB removed instance request
            WqlEventQuery query = new WqlEventQuery();
            query.EventClassName = "__InstanceDeletionEvent";
            query.WithinInterval = new TimeSpan(0, 0, 1);
            query.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";

            // creates WATCHERobject for USB remove instance request
            _usbDetachEventWatcher = new ManagementEventWatcher(scope, query);

            // handles Watcherevent to detect USB instance removed.
            _usbDetachEventWatcher.EventArrived += new EventArrivedEventHandler(UsbRemoved);
        }

        /// <summary>
        /// dectects changes in the pin states for serial control pins
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event argument</param>
        void PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            SerialPinChange changed = e.EventType;
            // A break on an open port counts as the device being detached, unless events are
            // turned off.
            if (changed == SerialPinChange.Break && _serialPort.IsOpen && !_doNotSubscribeToSerialPortEvents)
            {
                // The detach event is raised only when a subscriber is attached.
                SerialPortDetached?.Invoke();
            }
        }

        /// <summary>
        /// detects if new USB device instance created
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Eventarguments</param>
        private void UsbAdded(object sender, EventArrivedEventArgs e)
        {
            if (!_doNotSubscribeToSerialPortEvents)
            {
                // Waits for Windows to enumerate the COM ports of the changed USB device before
                // listing them.
                Thread.Sleep(2000);
                var freePorts = FindAvailableComPorts().ToList();
                var ports = SerialPort.GetPortNames();
                // The open port is not in the free list, so it is added back when it still exists;
                // if it is gone, detachment is raised.
                if (m_isSerialPortOpen)
                {
                    if (!ports.Contains(_serialPort.PortName))
                    {
                        SerialPortDetached?.Invoke();
                    }
                    else
                    {
                        freePorts.Add(_serialPort.PortName);
                    }
                }
                // This is raised only when somebody subscribes.
                CbxComPortAvailabilityChanged?.Invoke(freePorts);
            }
        }

        /// <summary>
        /// detects if USB device instance removed
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Eventarguments</param>
        private void UsbRemoved(object sender, EventArrivedEventArgs e)
        {
            if (!_doNotSubscribeToSerialPortEvents)
            {
                Thread.Sleep(2000);
                var freePorts = FindAvailableComPorts().ToList();
                var ports = SerialPort.GetPortNames();
                if (m_isSerialPortOpen)
                {
                    if (!ports.Contains(_serialPort.PortName))
                    {
                        SerialPortDetached?.Invoke();
                    }
                    else
                    {
                        freePorts.Add(_serialPort.PortName);
                    }
                }
                CbxComPortAvailabilityChanged?.Invoke(freePorts);
            }
        }
        /// <summary>
        /// Sends a command to the device using the given protocol helper.
        /// </summary>
        /// <param name="command">bytes that will be send to the device</param>
        /// <param name="protocolHelper">protocolHelper to be used</param>
        /// <param name="timeout">serial port read timeout.</param>
        /// <returns>the received bytes</returns>
        public byte[] SendCommand(byte[] command, IProtocolHelper protocolHelper, uint? timeout = null)
        {
            // Logs the request as hex with a timestamp so exchanges can be traced against the
            // elapsed time logged below.
            _logger.LogInfo(this, "[{0:H:mm:ss.fff}] Request: {1}", DateTime.Now, command.ToHexString());
            var sw = Stopwatch.StartNew();

            // Leftover input or output would mix into this exchange, so both buffers are cleared
            // first.
            if (_serialPort.BytesToRead > 0)
            {
                _serialPort.DiscardInBuffer();
            }

            if (_serialPort.BytesToWrite > 0)
            {
                _serialPort.DiscardOutBuffer();
            }

            var result = protocolHelper.SendCommand(command, this, timeout);

            _logger.LogInfo(this, "[{0:H:mm:ss.fff}] Response length: {1},  Elapsed time: {2}ms", DateTime.Now, result.Length, sw.ElapsedMilliseconds);
            return result;
        }

        /// <summary>
        /// Read the bytes from the serial port
        /// </summary>
        /// <param name="count">how many bytes shoud be read</param>
        /// <param name="timeout">serial port read timeout.</param>
        /// <returns>received data</returns>
        public byte[] Read(uint? count, uint? timeout)
        {
            timeout = timeout ?? TransactionTimeOut;
            // With no count, up to 4096 bytes are collected until the timeout; a count of zero
            // returns an empty array at once.
            var responseBuffer = new byte[count ?? 4096];
            var responseIdx = 0;
            var pollCount = 0;
            var remainingTime = timeout;
            if (responseBuffer.Length == 0)
            {
                return responseBuffer;
            }

            // remainingTime counts roughly in milliseconds, one per 1 ms sleep, and is reset
            // whenever data arrives, so the timeout acts as the allowed idle gap.
            while (remainingTime > 0 && (count > 0 && responseIdx != count || count == 0 || count == null))
            {
                if (_serialPort.BytesToRead > 0)
                {
                    pollCount++;
                    remainingTime = timeout;
                    // With a known count, only the missing bytes are requested; otherwise whatever
                    // is buffered is taken.
                    responseIdx += _serialPort.BaseStream.Read(responseBuffer, responseIdx, count > 0 ? (int)count - responseIdx : _serialPort.BytesToRead);
                    _logger.LogInfo(this, "[{0:H:mm:ss.fff}] Timeout: {1}, Response[{2:00}]: {3}", DateTime.Now, timeout, pollCount, responseBuffer.Take(responseIdx).ToArray().ToHexString());
                }
                Thread.Sleep(1);
                remainingTime--;
            }

            // Only a fixed-length read throws on timeout; an open-ended read returns what it
            // collected.
            if (remainingTime == 0 && count > 0)
            {
                _logger.LogError(this, "Timeout occured.");
                throw new TimeoutException();
            }

            return responseBuffer.Take(responseIdx).ToArray();
        }

        /// <summary>
        /// Write the bytes to the serial port
        /// </summary>
        /// <param name="command">bytes that will be send to the device</param>
        public void Write(byte[] command)
        {
            // Writes through the base stream with no buffer discard and no after-write delay,
            // unlike Write(byte[], int, int).
            _serialPort.BaseStream.Write(command, 0, command.Length);
        }
    }
}
