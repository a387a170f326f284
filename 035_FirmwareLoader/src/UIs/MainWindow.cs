/*
 * Drives a firmware update over a serial port. At startup it searches for the device port and
 * opens it. The user then picks a firmware package, which is unpacked and checked against the file
 * sizes in its metadata. Each Start click sends a command chosen by _protocol.ResponseState and
 * may arm one of three one-shot timers whose ticks call ButtonStart_Click again, so the sequence
 * moves on by itself. In the ready state the port switches protocol and raises OnChanged;
 * SerialPort_Changed then sends every XModem1K block, EOT and the verify and restart commands,
 * posting status text and progress back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Firmware_Loader.FirmwareImageInfos;
using Firmware_Loader.Properties;
using Firmware_Loader.Protocol;
using Firmware_Loader.SerialPortDetection;
using Firmware_Loader.Validation;


namespace Firmware_Loader.UIs
{

    public partial class MainWindow
        : Form
    {
        /// <summary>
        /// Replaced by a new CbxSerialPort on every port search; other code casts it to
        /// CbxSerialPort, so another ISerialPort implementation would fail those casts.
        /// </summary>
        private ISerialPort _serialPort;
        /// <summary>
        /// Unpacked package of the last chosen file; null until a file is selected, and deleted
        /// when the form closes.
        /// </summary>
        private UnzipFwImage _unzipFw;

        /// <summary>
        /// Holds ResponseState, the value the Start handler switches on and that SerialPort_Changed
        /// checks and sets.
        /// </summary>
        private readonly IProtocol _protocol = new OwnProtocol();

        /// <summary>
        /// The three restart timers are one-shot: each tick disables its timer and calls
        /// ButtonStart_Click again. Their intervals are set in InitTimer.
        /// </summary>
        private readonly Timer _restartEraseTimeout = new Timer();
        private readonly Timer _restartErrorTimeout = new Timer();
        private readonly Timer _restartTimeout = new Timer();
        private readonly VersionValidation _versionCheck = new VersionValidation();
        /// <summary>
        /// Block lists per entry for the XModem1K upload; empty until a valid package is chosen,
        /// which makes SendPackage send only EOT and the restart sequence.
        /// </summary>
        private Dictionary<string, List<byte[]>> _cmds = new Dictionary<string, List<byte[]>>();


        /// <summary>
        /// InitializeComponent creates the controls the next lines use. The port search runs last
        /// and may block on a retry box or the port selection dialog before the window is shown.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            ToolMenuResearch.Image = Resources.dynamic_value.ToBitmap();
            SetText2ListBox(Resources.Init);
            InitTimer();
            InitSerialPort();
        }

        #region Events

        private void DayTimer_Tick(object sender, EventArgs e)
        {
            // DayTimer ticks every 250 ms, so the shown clock is never more than a quarter second
            // behind.
            StatusTime.Text = DateTime.Now.ToShortTimeString();
        }

        private void RestartTimeout_Tick(object Sender, EventArgs e)
        {
            // Disabled before re-entering, so the tick fires once; ButtonStart_Click may enable it
            // again for another round.
            _restartTimeout.Enabled = false;
            ButtonStart_Click(null, null);
        }

        private void RestartErrorTimeout_Tick(object sender, EventArgs e)
        {
            // Re-enters 50 ms after a restart into or of the bootloader was sent.
            _restartErrorTimeout.Enabled = false;
            ButtonStart_Click(null, null);
        }

        private void RestartEraseTimeout_Tick(object sender, EventArgs e)
        {
            // Re-enters 6000 ms after the flash erase was started.
            _restartEraseTimeout.Enabled = false;
            ButtonStart_Click(null, null);
        }

        private void ApplicationClose(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonSelectPath_Click(object sender, EventArgs e)
        {
            var dialogResult = OFDFirmware.ShowDialog();

            if(dialogResult == DialogResult.OK)
            {
                // Wait cursor covers the unzip and size check, which run on the UI thread.
                Cursor.Current = Cursors.WaitCursor;
                SetText2ListBox(Resources.FirmwareFile);
                SetText2ListBox(Resources.FaP + OFDFirmware.FileName);
                FirmwarePath.Text = OFDFirmware.FileName;
                // False on any exception during unzip or deserialization, or on a size mismatch.
                var result = UnzipAndDeserialize(OFDFirmware.FileName);
                // Start becomes available only when the package is valid and the port is open
                // (no port at all when the search found none).
                ButtonStart.Enabled = result && _serialPort.MySerialPort != null && _serialPort.MySerialPort.IsOpen;
                if(!result)
                {
                    SetText2ListBox(Resources.FwCorruptText);
                    MessageBox.Show(Resources.FwCorruptText,
                        Resources.FwCorruptTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Block lists are rebuilt only for a valid package; an invalid one leaves the
                    // previous lists in place.
                    _cmds = new XModem1K().GetUpdateCommands();
                }
               
                   
                
                Cursor.Current = Cursors.Default;
                // Set to 15 after any confirmed selection, valid or not; the upload then adds to
                // this value.
                progressBar1.Value = 15;
            }
        }

        /// <summary>
        /// Closes the current port before the search, because InitSerialPort replaces _serialPort
        /// and the old object is then unreachable.
        /// </summary>
        private void StatusCbx_Click(object sender, EventArgs e)
        {
            ClosePorts();
            InitSerialPort();
        }

        private void ButtonStart_Click(object sender, EventArgs e)
        {
            // Except when already ready for upload, a status query is sent first. Any exception
            // from it is taken as the device answering in Modbus, which leads to the bootloader
            // restart below.
            if(_protocol.ResponseState != MyResponse.ReadyForUpload)
            {
                try
                {
                    Send(Commands.GetDeviceStatus);
                }
                catch(Exception)
                {
                    _protocol.ResponseState = MyResponse.Modbus;
                }
            }               
            // While the port is in Binary state the click does nothing, and no timer is re-armed.
            if(((CbxSerialPort)_serialPort).IntState == CbxSerialPort.State.Binary)
                return;

            switch(_protocol.ResponseState)
            {
                case MyResponse.Modbus:
                    // Sent as a raw frame with no reply read; the status query after it goes
                    // through the normal path.
                    Send(Commands.RestartIntoBootloaderModus);
                    Send(Commands.GetDeviceStatus);
                    SetText2ListBox("Device in error mode - restarting...");
                    _restartErrorTimeout.Enabled = true;
                    break;

                case MyResponse.RestartBootloader:
                    SetText2ListBox("Restarting bootloader...");
                    _restartErrorTimeout.Enabled = true;
                    break;

                case MyResponse.Error:
                    Send(Commands.RestartBootloader);                    
                    Send(Commands.GetDeviceStatus);
                    SetText2ListBox("Device in error mode - restarting...");
                    _restartErrorTimeout.Enabled = true;
                    break;

                // Reads the device versions; only if they allow an update does
                // VerifyDeviceVersions start the erase, and the state is set here so the 6 s
                // re-entry takes the busy branch unless the status query changes it.
                case MyResponse.NoError:
                    ReadDeviceVersions();
                    if(VerifyDeviceVersions())
                    {
                        _restartEraseTimeout.Enabled = true;
                        _protocol.ResponseState = MyResponse.ErasingFlashBusy;                       
                    }
                    break;

                case MyResponse.ErasingFlashBusy:
                    // Still busy: check again in 400 ms.
                    _restartTimeout.Enabled = true;
                    break;

                case MyResponse.Successfully:
                    // Upload start is sent, then the next entry 400 ms later handles the reply
                    // state.
                    Send(Commands.StartFirmwareUpload);              
                    _restartTimeout.Enabled = true;
                    break;

                // No blocks are sent here. The transfer starts from SerialPort_Changed when the port raises
                // OnChanged after Switch2ProtocolType.
                case MyResponse.ReadyForUpload:
                    SetText2ListBox("Change to XModem1K ... ");
                    SetText2ListBox("Downloading new firmware...");
                    ButtonStart.Enabled = false;                    
                    _serialPort.Switch2ProtocolType();
                    break;

                // Sends all blocks directly on the UI thread.
                case MyResponse.Xmodem1K:
                    SendPackage();
                    break;

                case MyResponse.Invalid:
                default:
                    // Invalid and any unhandled state stop the sequence here; no timer is armed.
                    MessageBox.Show(Resources.ProtocolError,
                        Resources.CommonErrorTile, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the unpacked package; null when no file was ever chosen.
            if(_unzipFw != null)
                _unzipFw.Delete();

            // _serialPort is set in the constructor, but MySerialPort stays null when no port was
            // opened.
            if(_serialPort.MySerialPort != null)
                if(_serialPort.MySerialPort.IsOpen)
                    _serialPort.MySerialPort.Close();
        }

        private void AboutFirmwareLoaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelsarelAboutBox box = new TelsarelAboutBox();
            box.ShowDialog();
        }

        #endregion

        #region Methods

        private void InitSerialPort()
        {
            // New object each call, so a previous port must be closed by the caller first.
            _serialPort = new CbxSerialPort();

            var cbxports = _serialPort.CbxPorts;
            var statusImage = Resources.connected.ToBitmap();

            SetText2ListBox(string.Format("Searching for CBX-200 ..."));

            string portname;
            // Zero ports: the user may retry, and either way the NoConnection marker comes back.
            if(cbxports.Count == 0) // Keine gefunden
            {
                portname = NoPortsFound();
                statusImage = Resources.no_connection.ToBitmap();
                SetText2ListBox(string.Format("No CBX-200 found ..."));
            }

            else if(cbxports.Count > 1) // Manuelle Auswahl
            {
                // Several ports: the user picks one in a dialog.
                portname = SelectComPort(cbxports);
                SetText2ListBox(string.Format("More than one CBX-200 found ({0})", cbxports.Count));
            }

            else // ein einziger Port gefunden
            {
                portname = cbxports[0];
                SetText2ListBox("CBX-200 found at port " + cbxports[0]);
            }

            // The NoConnection marker skips opening, so the status label keeps its last text.
            if(portname.Equals(Resources.NoConnection) == false)
            {
                // If opening fails, an error box is shown and the label is left unchanged.
                if(OpenSerialPort(portname))
                {
                    StatusCbx.Image = statusImage; //statusImage == connected
                    StatusCbx.Text = portname;
                }
            }
        }

        private string Send(Commands command)
        {
            string response = string.Empty;

            var commandText = _protocol.GetCommand(command);
            Console.WriteLine("Command: " + commandText);

            // This command is written as a fixed raw frame instead of the protocol text and no
            // reply is parsed, so the method returns an empty string for it.
            if(command == Commands.RestartIntoBootloaderModus) //Ausnahme Send durchgehend fuer Modus 2
            {
                var speedChangeCmd = new List<byte> {0x01, 0x06, 0x06, 0xA4, 0x52, 0x42, 0x75, 0xF0};

                _serialPort.MySerialPort.Write(speedChangeCmd.ToArray(), 0, speedChangeCmd.Count);
                // DiscardInBuffer, not ReadExisting: Mono's ReadExisting waits for data and throws
                // TimeoutException when nothing has arrived.
                _serialPort.MySerialPort.DiscardInBuffer();
            }

            else
            {
                try
                {
                    // The port reply is passed through _protocol.Response; exceptions are logged
                    // and rethrown so each caller decides what a failure means.
                    response = _protocol.Response(_serialPort.Send2Port(commandText));
                    Console.WriteLine("Received: " + response);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    throw;
                }
            }

            return response;
        }
      
        /// <summary>
        /// Sends every block of every entry in _cmds, in dictionary order. The index restarts at 0
        /// for each entry, so progress counts per entry. EOT and the verify/restart sequence follow
        /// only after the last block; a block that is never acknowledged ends the upload.
        /// </summary>
        private void SendPackage()
        {
            // Entries and their blocks go out in dictionary order; the first block without ACK
            // ends the whole upload without EOT.
            foreach(var cmds in _cmds)
            {
                for(var i = 0; i < cmds.Value.Count; i++)
                {
                    var cmd = cmds.Value[i];
                    if(!SendXModem1KPackage(cmd, i))
                        return;
                }                   
            }
            SendEoT();
            RestartDevice();
        }

        /// <summary>
        /// Writes one block and resends it up to MaxRetrans times until the device answers 0x06
        /// (XModem ACK). Any other byte causes a resend. An exception stops the retries at once.
        /// Returns false when no ACK came, and the upload stops there.
        /// </summary>
        private bool SendXModem1KPackage(byte[] cmd, int i)
        {
            // Only MaxRetrans is used from this instance.
            var proto = new XModem1K();
            for(var retrans = 0; retrans < proto.MaxRetrans; retrans++)
            {
                try
                {
                    _serialPort.MySerialPort.Write(cmd, 0, cmd.Length);
                    var response = _serialPort.MySerialPort.ReadByte();
                    Console.WriteLine("Result: " + response + " Frame : " + i);
                 
                    // Counted per attempt on every 15th block of an entry, starting with block 0.
                    // Example: an entry of 46 blocks each acknowledged at once adds 4 (blocks 0,
                    // 15, 30, 45).
                    if(i % 15 == 0)
                        Text2ListProgress(1);
                    
                    if (response == XModem1K.Ack)
                        return true;
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Error! " + ex.Message, "Error");
                    break;
                }
            }

            // Reached after MaxRetrans replies other than ACK, or after the first exception.
            MessageBox.Show("XModem1K Error");
            return false;
        }

        /// <summary>
        /// A failed verify command is only logged. A failed status query or restart after it is
        /// shown to the user.
        /// </summary>
        private void RestartDevice()
        {
            _serialPort.RemoveHandler();            
            SetText2ListBox("Sucessfully load new Firmware.");
            // Progress clamps at 100, so this never overflows the bar.
            Text2ListProgress(10);
         
            try
            {
                Send(Commands.VerifyNewFirmware);              
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            try
            {
                // The status reply is only logged; the success message follows whenever the query
                // does not throw.
                var verifyResult = Send(Commands.GetDeviceStatus);
                Console.WriteLine("VerifyResult: " + verifyResult);
                Text2ListProgress(100);
                SetText2ListBox("Update successfully, close the Firmware-Loader");
                Send(Commands.RestartBootloader);            
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error! " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// 0x04 is XModem EOT. The reply byte, or its absence, is logged but not checked. ReadByte
        /// blocks until a byte arrives or the port's read timeout expires.
        /// </summary>
        private void SendEoT()
        {
            var eotCommand = new List<byte> {XModem1K.Eot};

            _serialPort.MySerialPort.Write(eotCommand.ToArray(), 0, eotCommand.Count);

            try
            {
                var response = _serialPort.MySerialPort.ReadByte();
                Console.WriteLine("Result: " + response + " Frame : " + "EOT");
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Intervals in milliseconds: 400 for busy or started upload, 6000 for erase, 50 for
        /// restarts.
        /// </summary>
        private void InitTimer()
        {
            _restartTimeout.Interval = 400;
            _restartTimeout.Tick += RestartTimeout_Tick;

            _restartEraseTimeout.Interval = 6000; // Flash Erasing dauert ca. 4 sec.
            _restartEraseTimeout.Tick += RestartEraseTimeout_Tick;

            _restartErrorTimeout.Interval = 50;
            _restartErrorTimeout.Tick += RestartErrorTimeout_Tick;
        }

        private bool UnzipAndDeserialize(string file)
        {
            // Shared singleton; CheckFileSize reads the image list this call fills.
            var fwFileInfos = FwFileInfos.Instance;
            var result = false;
            try
            {
                // Replaces the reference to the previous package; only the current one is deleted
                // on close.
                _unzipFw = new UnzipFwImage(file);
                fwFileInfos.Deserialize(_unzipFw.XmlFileName);
                result = CheckFileSize();
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                MessageBox.Show(e.Message, Resources.CommonErrorTile,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return result;
        }

        /// <summary>
        /// The previous port is closed before a new SerialPort is opened. Properties are applied
        /// after Open, and only then is SerialPort_Changed attached to OnChanged.
        /// </summary>
        private bool OpenSerialPort(string portName)
        {
            // Closes the port on the current _serialPort, which InitSerialPort has just created,
            // so normally nothing is open yet.
            ClosePorts();
            var result = false;
            try
            {
                _serialPort.MySerialPort = new SerialPort(portName);
                _serialPort.MySerialPort.Open();
                // Port properties are applied after Open.
                _serialPort.SetPortProperties();
                ((CbxSerialPort)_serialPort).OnChanged += new ChangedEventHandler(SerialPort_Changed);
                result = true;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                MessageBox.Show(e.Message, Resources.CommonErrorTile,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return result;
        }

        public void SerialPort_Changed(object sender, EventArgs e)
        {
            Console.WriteLine("Hallo Welt!");

            // During the upload further change events are ignored.
            if(_protocol.ResponseState == MyResponse.Xmodem1K)
            {
               
                return;
            }

            // Only the ready state starts the transfer; other states leave everything to
            // ButtonStart_Click.
            if(_protocol.ResponseState == MyResponse.ReadyForUpload)
            {
                _serialPort.RemoveHandler();
                // Drops bytes left from the protocol switch so the first ReadByte sees the reply
                // to the first block.
                _serialPort.MySerialPort.DiscardInBuffer();

                // Set before SendPackage so change events raised meanwhile return at the first
                // check.
                _protocol.ResponseState = MyResponse.Xmodem1K;
                SendPackage();
            }
            
        }

        private string NoPortsFound()
        {
            var text = Resources.ErrorComPortTitle;
            var msg = Resources.ErrorComPortText;

            // Retry runs a whole new search recursively, which opens the port it finds itself.
            // Both answers return the NoConnection marker, so the caller opens nothing more.
            var result = MessageBox.Show(msg, text, MessageBoxButtons.RetryCancel);
            // The recursive search opens any port it finds itself; this call still returns the
            // marker afterwards.
            if(result == DialogResult.Retry)
                InitSerialPort();
            msg = Resources.NoConnection;
            return msg;
        }

        private string SelectComPort(List<string> cbxports)
        {
            // Modal; whatever SelectedPort holds after closing is used as the port name, and the
            // NoConnection marker means nothing is opened.
            var box = new PortSelection(cbxports);
            box.ShowDialog();

            return box.SelectedPort;
        }

        /// <summary>
        /// Called from serial event threads (SerialPort_Changed, then SendPackage), so it marshals to the UI
        /// thread. The ClearListItems marker clears the list instead of being added. Selecting the
        /// last item keeps it scrolled into view.
        /// </summary>
        private void SetText2ListBox(string text)
        {
            // Off the UI thread the call is queued with BeginInvoke and re-runs itself there, so
            // the serial thread does not wait.
            if(ListBoxStatus.InvokeRequired)
                ListBoxStatus.BeginInvoke((Action)(() => SetText2ListBox(text)));
            else
            {
                if (text.Equals(Resources.ClearListItems))
                {
                    ListBoxStatus.Items.Clear();
                    return;
                }
                ListBoxStatus.Items.Add(text);
                ListBoxStatus.SelectedIndex = ListBoxStatus.Items.Count - 1;
            }
        }

        private void Text2ListProgress(int value)
        {
            // Checks the form's thread affinity, then re-runs on the UI thread.
            if(InvokeRequired)
                progressBar1.BeginInvoke((Action)(() => Text2ListProgress(value)));
            else
            {
                // Clamps at 100. Example: value 95 plus 10 gives 105, so the bar is set to 100.
                if(progressBar1.Value + value >= 100)
                    progressBar1.Value = 100;
                else
                    progressBar1.Value = progressBar1.Value + value;
            }
        }

        private void ClosePorts()
        {
            // Safe on a null object, a null port or a port already closed; each level is checked
            // before the next.
            if(_serialPort != null)
                if(_serialPort.MySerialPort != null)
                    if(_serialPort.MySerialPort.IsOpen)
                        _serialPort.MySerialPort.Close();
        }

        private bool CheckFileSize()
        {
            var result = true;
            var fwImageInf = FwFileInfos.Instance;
            // Every image in the metadata must match the unpacked size; the first mismatch ends
            // the loop. An empty image list returns true.
            foreach(var item in fwImageInf.ImageInformation)
            {
                var size = item.Value.FileSize;
                var unzip = _unzipFw.GetFileSize(item.Value.Name);
                if(unzip.Equals(size) == false)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        private bool ValidateVersions()
        {
            // Compared as text with the UpdatePossible resource; any other result is logged and
            // blocks the update.
            var zw = _versionCheck.CheckAllVersions();
            SetText2ListBox(Resources.ValiResult + zw);

            return zw.Equals(Resources.UpdatePossible);
        }

        private bool VerifyDeviceVersions()
        {
            var allowed = false;
            if(ValidateVersions())
            {
                allowed = true;
                SetText2ListBox(Resources.Validation);
                // Starting the erase is a side effect of a successful check; the device reply is
                // only shown in the list.
                var eraseFlashResponse = Send(Commands.StartErasingFlash);
                SetText2ListBox(eraseFlashResponse);
            }
            else
            {
                MessageBox.Show(Resources.ValidationError,
                    Resources.CommonErrorTile, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return allowed;
        }

        private void ReadDeviceVersions()
        {
            try
            {
                var deviceSwVersion = string.Empty;
                // Up to four queries, stopping at the first reply that parses as a Version.
                // Example: a first reply that parses stops the loop after one send.
                for(var exitCounter = 0;
                    Version.TryParse(deviceSwVersion, out Version dummy) == false && exitCounter < 4;
                    exitCounter++)
                    deviceSwVersion = Send(Commands.DeviceSoftwareVersion);

              
                // If no reply parsed, this constructor throws and the message box below reports
                // it. The same value is added as both entries.
                _versionCheck.DeviceVersion.Add(new Version(deviceSwVersion)); //BootLoader
                _versionCheck.DeviceVersion.Add(new Version(deviceSwVersion)); //Firmware
         
            }
            catch(Exception e)
            {
                MessageBox.Show("Fehler beim Auslesen der Geräteversionen! " + e.Message);
            }
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var currentDir = Environment.CurrentDirectory;
            // Starts a helper executable from the current working directory, not the application
            // folder.
            System.Diagnostics.Process.Start(System.IO.Path.Combine(currentDir, "Firmware-Response.exe"));
        }
        #endregion
    }
}
