/*
 * Lists USB serial ports found through the registry and talks to a chosen port. It first exchanges
 * line-based ASCII requests and replies, then switches to a binary mode in which incoming data is
 * watched. The constructor fills CbxPorts. MySerialPort must be set, configured with
 * SetPortProperties and open before Send2Port is used. Switch2ProtocolType then enters binary
 * mode, where received text containing C raises OnChanged.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace Firmware_Loader.SerialPortDetection
{
    public class CbxSerialPort : ISerialPort
    {
        /// <summary>
        /// Raised from DataReceivedHandler, which runs on the serial port's event thread or, on
        /// Mono, on the polling thread.
        /// </summary>
        public ChangedEventHandler OnChanged;
        public enum State { Ascii, Binary }
        /// <summary>
        /// Stays Ascii until Switch2ProtocolType is called. The Mono polling loop also reads it to
        /// know when to stop.
        /// </summary>
        public State IntState { get; private set; }


        public CbxSerialPort()
        {
            CbxPorts = new List<string>();
            Receive = new List<string>();
            IntState = State.Ascii;
            AddCbxPorts();
        }

        #region Properties
        public List<string> CbxPorts {get; set; }
        public SerialPort MySerialPort { get; set; }
        public List<string> Receive { get; set; }
        #endregion


        public void SetPortProperties()
        {
            if (MySerialPort != null)
            {
                // Sets 115200 baud, 8 data bits, no parity and one stop bit. Reads and writes time
                // out after 2000 ms.
                MySerialPort.BaudRate = 115200;
                MySerialPort.DataBits = 8;
                MySerialPort.StopBits = StopBits.One;
                MySerialPort.Parity = Parity.None;
                // Mono's SerialPort does not implement DiscardNull (setting it throws); the device
                // sends no null bytes in its replies.
                if(Type.GetType("Mono.Runtime") == null)
                    MySerialPort.DiscardNull = true;
                MySerialPort.RtsEnable = true;
                MySerialPort.WriteTimeout = 2000;
                MySerialPort.ReadTimeout = 2000;
            }
        }

        public Dictionary<string, string> BuildPortNameHash(string[] portsToMap)
        {
            var portNameHash = new Dictionary<string, string>();
            RegistryHelper.MineRegistryForPortName(@"SYSTEM\CurrentControlSet\Enum", portNameHash, portsToMap);
            return portNameHash;
        }

        public string Send2Port(string text)
        {
            string response = null;
            try
            {
                // ReadLine blocks until a newline arrives or the 2000 ms read timeout ends. A
                // TimeoutException or I/O error is logged and rethrown unchanged.
                this.MySerialPort.WriteLine(text);
                response = this.MySerialPort.ReadLine();
                response.Replace("\n", string.Empty);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
            return response;
        }

        public void Switch2ProtocolType()
        {
            // Each call flips the mode, so two calls return to Ascii with the handler detached.
            if(IntState == State.Ascii)
            {
                this.IntState = State.Binary;
                this.MySerialPort.DataReceived += DataReceivedHandler;
                // Mono's SerialPort never raises DataReceived; there a reader thread calls the
                // handler in its place while the port stays in binary mode.
                if(Type.GetType("Mono.Runtime") != null)
                    new Thread(PollDataReceived) { IsBackground = true }.Start();
            }
            else
            {
                this.IntState = State.Ascii;
                // Setting the state to Ascii also ends the Mono polling loop at its next check.
                this.MySerialPort.DataReceived -= DataReceivedHandler;

            }
        }

        public void RemoveHandler()
        {
           
            // Forces Ascii whatever the current state. Removing a handler that is not attached has
            // no effect.
            this.IntState = State.Ascii;
            this.MySerialPort.DataReceived -= DataReceivedHandler;

        }

        private void AddCbxPorts()
        {
            var ports = GetReducedPortList(SerialPort.GetPortNames());
            CbxPorts.AddRange(ports);
        }

        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            var sp = (SerialPort)sender;
            // ReadExisting takes whatever is buffered, so one call may see several bytes or part
            // of a reply.
            string indata = sp.ReadExisting();
            Console.WriteLine("Data Received:");
            Console.Write(indata);
            // A chunk raises OnChanged once, however many C characters it holds.
            if(indata.Contains("C"))
                this.OnChanged(this, EventArgs.Empty);
        }
        private void PollDataReceived()
        {
            // Takes the place of DataReceived. When no bytes are waiting it sleeps 20 ms rather
            // than spinning. It passes null event args because the handler uses only the sender.
            while(IntState == State.Binary && MySerialPort.IsOpen)
            {
                if(MySerialPort.BytesToRead > 0)
                    DataReceivedHandler(MySerialPort, null);
                else
                    Thread.Sleep(20);
            }
        }

        private IEnumerable<string> GetReducedPortList(string[] ports)
        {
            // Each mapped port becomes one entry: its name when the friendly name contains USB,
            // otherwise an empty string. Only FTDI ports from the registry walk are in the map.
            return  BuildPortNameHash(ports).Select(kvp => kvp.Value.Contains("USB") ? kvp.Key : string.Empty).ToList();
        }
    }




}
