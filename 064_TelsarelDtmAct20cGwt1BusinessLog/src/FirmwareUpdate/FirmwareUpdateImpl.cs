using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate
{
    /// <summary>
    /// Execute a firmware update
    /// </summary>
    internal class FirmwareUpdateImpl
    {
        private readonly IFirmwareUpdateHandler _firmwareUpdateHandler;
        public FirmwareUpdateImpl(IFirmwareUpdateHandler firmwareUpdate)
        {
            _firmwareUpdateHandler = firmwareUpdate;
            // A new instance always starts with the restart-into-bootloader command, so each
            // update begins from the application firmware side.
            State = Commands.RestartIntoBootloaderModus;
            // Stays empty until LoadImage succeeds; GetXModemCommands then yields no packets.
            Cmds = new Dictionary<string, List<byte[]>>();
        }

        /// <summary>
        /// Gets the state describing the current command.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public Commands State { get; private set; }

        /// <summary>
        /// Gets the software version of the image.
        /// </summary>
        /// <value>
        /// The software version.
        /// </value>
        public string ImageSoftwareVersion { get; private set; }

        /// <summary>
        /// Gets the commands.
        /// </summary>
        /// <value>
        /// The commands (string, byte array).
        /// </value>
        public Dictionary<string, List<byte[]>> Cmds { get; private set; }

        /// <summary>
        /// Current hosting device connection
        /// </summary>
        public ConnectResponse Connection { get; set; }

        /// <summary>
        /// Current hosting communication module
        /// </summary>
        public IParentCommunicationAsync Communication { get; set; }

        /// <summary>
        /// Update percentage
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Converts from hexadecimal string.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>String with zero-terminating</returns>
        public static string ConvertFromHexString(string response)
        {
            // Expects an even number of hex digits; an odd length makes the last Substring throw.
            // An empty response gives an empty string.
            var tmpLength = response.Length;
            var bytes = new byte[tmpLength / 2];

            for (var i = 0; i < tmpLength; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(response.Substring(i, 2), 16);
            }

            // Line feeds are dropped so callers can match bootloader replies with Contains.
            return Encoding.ASCII.GetString(bytes).Replace("\n", string.Empty);
        }

        /// <summary>
        /// Return end-of-transmission request.
        /// </summary>
        /// <returns>wrapped byte value</returns>
        public static TransactionRequest GetEotMessage()
        {
            // The end-of-transmission byte is sent without waiting for a reply (ResponseLength 0).
            return new CbxTransactionRequest
            {
                Timeout = 50,
                Data = ConvertFromBytesToHexString(new[] { XModem1K.Eot }),
                ResponseLength = 0
            };
        }

        /// <summary>
        /// Checks all commands and returns the current one.
        /// </summary>
        /// <returns>String containing the command</returns>
        public string GetCommand()
        {
            // The command sent always follows the last state set by SetState, so each send must
            // come after the matching SetState call.
            return GetCommand(State);
        }

        /// <summary>
        /// Checks the received data. If it matches a command, it sets a new state. If not, it sets an intermediate state and gets
        /// the device status.
        /// </summary>
        /// <param name="data">received data</param>
        public void SetState(string data)
        {
            // Error checks come first, so a reply holding both an error text and a success text is
            // treated as an error.
            if (data.Contains(Response.Error.GetStringValue()) || data.Contains(Response.ErrorCommand.GetStringValue()))
            {
                State = Commands.RestartBootloader;
                return;
            }

            if (data.Contains(Response.NoError.GetStringValue()))
            {
                State = Commands.StartErasingFlash;
                return;
            }

            if (data.Contains(Response.Successfully.GetStringValue()))
            {
                State = Commands.StartFirmwareUpload;
                return;
            }

            if (data.Contains(Response.ReadyForUpload.GetStringValue()))
            {
                State = Commands.RestartBootloader;
                return;
            }

            // Any unrecognised reply, including an empty one, leads to a status query next.
            State = Commands.GetDeviceStatus;
        }

        /// <summary>
        /// Loads the current firmware image into the huge firmware image collection.
        /// </summary>
        /// <param name="data">The firmware image file</param>
        /// <returns>True if image was successful deserialized</returns>
        public bool LoadImage(string data)
        {
            // Any SystemException during unpacking or parsing turns into false instead of
            // propagating.
            try
            {
                var unzipImage = new UnzipFwImage(data);
                // Deserialize fills the shared singleton, so GetUpdateCommands on the next line
                // reads the image just parsed.
                FwFileInfos.Instance.Deserialize(unzipImage.XmlFileName);
                ImageSoftwareVersion = FwFileInfos.Instance.Version;
                Cmds = new XModem1K().GetUpdateCommands();
                // Only archives whose descriptor holds this device name, and whose images have the
                // sizes the manifest gives, are accepted; a missing descriptor gives an empty string and false.
                return IsGwt100Image(FwFileInfos.Instance.Desciption)
                       && FwFileInfos.Instance.ImageInformation.Values.All(image => unzipImage.GetFileSize(image.Name) == image.FileSize);
            }
            catch (SystemException)
            {
                return false;
            }
        }

        private static bool IsGwt100Image(string desciption)
        {
            return desciption.Contains("ACT20C-GWT-100-MTCP");
        }

        /// <summary>
        /// Returns all binary command containing the firmware image.
        /// </summary>
        /// <returns>Enumerated list of modbus commands</returns>
        public IEnumerable<TransactionRequest> GetXModemCommands()
        {
            var requests = new FdtList<TransactionRequest>();
            var data = new List<byte[]>();

            // If several keys match, the last one wins; if none match, the request list stays
            // empty.
            foreach (var elem in Cmds.Where(elem => elem.Key.Contains("swi-0003536")))
            {
                data = elem.Value;
            }

            // Each packet waits for one response byte, the acknowledge checked in
            // SendXModemCmdsAsync.
            requests.AddRange(data.Select(elem =>
                new CbxTransactionRequest
                {
                    Timeout = 800,
                    Data = ConvertFromBytesToHexString(elem),
                    ResponseLength = 1
                }));

            return requests;
        }

        /// <summary>
        /// Execute firmware update specific sequences
        /// </summary>
        public async Task ExecuteUpdateAsync()
        {
            var request = new CbxTransactionRequest
            {
                Timeout = 50,
                Data = GetCommand(),
                ResponseLength = 0
            };

            var rawResponse = await _firmwareUpdateHandler.SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
            var response = ConvertFromHexString(rawResponse);

            // The state must be updated from each reply before the next GetCommand, because
            // GetCommand depends on it.
            SetState(response);

            // After an error the restart command chosen by SetState is sent once more before
            // polling.
            if (response.Contains(Response.Error.GetStringValue()) || response.Contains(Response.ErrorCommand.GetStringValue()))
            {
                request.Data = GetCommand();
                var rawRetryResponse = await _firmwareUpdateHandler.SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
                response = ConvertFromHexString(rawRetryResponse);
                SetState(response);
            }

            // Polls until the bootloader reports no error; after two minutes WaitForResponse
            // throws.
            await WaitForResponse(request, Response.NoError.GetStringValue()).ConfigureAwait(false);

            Progress = 10;
            request.Data = GetCommand();
            var rawResponse2 = await _firmwareUpdateHandler
                .SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
            response = ConvertFromHexString(rawResponse2);

            SetState(response);

            Progress = 15;
            request.Data = GetCommand();
            // Erasing flash takes longer, so each poll here waits longer than the 50 ms used
            // before.
            request.Timeout = 400;
            await WaitForResponse(request, Response.Successfully.GetStringValue()).ConfigureAwait(false);

            Progress = 30;
            request.Timeout = 200;
            // Also updated inside SendXModemCmdsAsync, which sets its own 500 ms timeout before
            // sending.
            await SendXModemCmdsAsync(request).ConfigureAwait(false);

            Progress = 100;
            request.Data = GetCommand();
            var rawResponse3 = await _firmwareUpdateHandler
                .SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
            // The final reply is decoded but not evaluated; the update counts as finished once the
            // packets are sent.
            ConvertFromHexString(rawResponse3);
        }

        /// <summary>
        /// Converts from bytes to hexadecimal string.
        /// </summary>
        /// <param name="bytes">Byte value.</param>
        /// <returns>String containing the HEX value</returns>
        private static string ConvertFromBytesToHexString(byte[] bytes)
        {
            // BitConverter gives "0A-1B"; removing dashes gives "0A1B".
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// Converts to hexadecimal string.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>String containing the HEX value</returns>
        private static string ConvertToHexString(string cmd)
        {
            // Encoding.Default depends on the machine's code page; the command texts need to be
            // ASCII to give the same bytes everywhere.
            return ConvertFromBytesToHexString(Encoding.Default.GetBytes(cmd));
        }

        /// <summary>
        /// Gets the command for the gateway.
        /// </summary>
        /// <param name="cmd">The command type currently waiting to execute.</param>
        /// <returns>String containing a command for the gateway</returns>
        private static string GetCommand(Commands cmd)
        {
            // The restart command is sent as its attribute text with no hex conversion and no line
            // feed appended.
            if (cmd == Commands.RestartIntoBootloaderModus)
            {
                return cmd.GetStringValue();
            }

            // Each bootloader command is sent as hex text ending with a line feed (0x0A).
            return ConvertToHexString(cmd.GetStringValue()) + "0A";
        }

        /// <summary>
        /// Sends the x modem commands and waits asynchronous for the right response.
        /// </summary>
        /// <param name="request">EventargsRequest object to send read request</param>
        private async Task SendXModemCmdsAsync(CbxTransactionRequest request)
        {
            request.Data = GetCommand();
            request.Timeout = 500;
            var rawResponse = await _firmwareUpdateHandler.SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
            var response = ConvertFromHexString(rawResponse);

            SetState(response);

            // Spreads the remaining progress steps across all packets; e.g. 690 packets / 69 = 10
            // packets per percent step.
            const int nrOfCommands = 69;
            var progressCounter = GetXModemCommands().Count() / nrOfCommands;
            var offset = 0;

            // Packets are sent only if the bootloader says it is ready; otherwise the method
            // returns without sending anything.
            if (response.Contains(Response.ReadyForUpload.GetStringValue()))
            {
                foreach (var elem in GetXModemCommands())
                {
                    // A packet that is not acknowledged is sent again, up to MaxRetrans attempts;
                    // the last failure aborts the update.
                    for (var retransmit = 0; retransmit < XModem1K.MaxRetrans; retransmit++)
                    {
                        var rawAnswer = await _firmwareUpdateHandler
                            .SendRequestAsync(Communication, Connection, (CbxTransactionRequest)elem)
                            .ConfigureAwait(false);

                        if (ConvertFromHexString(rawAnswer) ==
                            Convert.ToString(
                                Convert.ToChar(XModem1K.Ack),
                                System.Globalization.CultureInfo.CurrentCulture))
                        {
                            break;
                        }

                        if (retransmit == XModem1K.MaxRetrans - 1)
                        {
                            throw new Exception();
                        }
                    }

                    // Post-increment makes each step span progressCounter + 1 packets; with fewer
                    // than 69 packets progressCounter is 0, so each step spans one packet.
                    if (offset++ == progressCounter)
                    {
                        Progress++;
                        offset = 0;
                    }
                }

                var eotRequest = GetEotMessage();
                await _firmwareUpdateHandler
                    .SendRequestAsync(Communication, Connection, eotRequest)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Waits for response asynchronous until a timeout occurs or the condition was true.
        /// </summary>
        /// <param name="request">EventargsRequest object to send read request</param>
        /// <param name="condition">The condition.</param>
        private async Task WaitForResponse(
            CbxTransactionRequest request,
            string condition)
        {
            var stopwatch = Stopwatch.StartNew();
            string response;

            do
            {
                request.Data = GetCommand();
                var rawResponse = await _firmwareUpdateHandler
                    .SendRequestAsync(Communication, Connection, request).ConfigureAwait(false);
                response = ConvertFromHexString(rawResponse);

                SetState(response);
            }
            while (!response.Contains(condition) && stopwatch.Elapsed < _timeout);

            // Thrown only after the timeout passes, even if the last reply met the condition after
            // that time.
            if (stopwatch.Elapsed > _timeout)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Two-minute limit for each WaitForResponse polling loop.
        /// </summary>
        private readonly TimeSpan _timeout = new TimeSpan(0, 0, 2, 0);
    }
}
