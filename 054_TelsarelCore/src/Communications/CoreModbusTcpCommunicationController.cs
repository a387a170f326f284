using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Threading.Tasks;


namespace Telsarel.Core.Communications
{
    public partial class CoreModbusTcpCommunicationController : CoreCommunicationController
    {
        private static readonly ICoreLogger Logger = LogManager<CoreModbusTcpCommunicationController>.GetLogger();

        private CoreModbusProtocolHelper _protocolHelper;

        private bool tryAgain = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public CoreModbusTcpCommunicationController()
        {
            // Create the modbus protocol helper class
            _protocolHelper = new CoreModbusProtocolHelper();
        }

        /// <summary>
        /// Method to create a TCP connection of input address
        /// </summary>
        /// <param name="address">Instance of ModbusDeviceTcpAddress</param>
        /// <param name="timeOut">Connection time out for TCP client connect</param>
        /// <returns></returns>
        public TcpClient TcpConnect(ModbusDeviceTcpAddress address, int timeOut = 5000)
        {
            try
            {
                Logger.Info("TCP CONNECT", "TcpConnect");

                //initiate TCP connection using the input TCP client
                TcpClient tcpClientInstance = new TcpClient();

                // Port 502 is used when the address carries no port; the connect task is not
                // awaited here so the timeout below can bound it.
                Task task = tcpClientInstance.ConnectAsync(address.TcpAddress, address.TcpPort ?? 502);

                // WaitAny returns after the timeout even if the connect is still pending, so the
                // Connected check below is what decides success.
                Task.WaitAny(new Task[] { task }, timeOut);

                //Check TCP client "Connected" property, if its not connected, close the TCP connection and throw new exception
                if (!tcpClientInstance.Connected)
                {
                    // Closing here releases the socket of a connect that timed out or failed, so
                    // no half-open client is left behind.
                    tcpClientInstance.Close();

                    //Throw exception
                    throw new Exception("Connection timeout");
                }

                //If the TCP client "Connected"
                return tcpClientInstance;
            }
            catch (Exception ex)
            {
                // Every failure, including the timeout thrown above, ends here and the caller only
                // sees null.
                Logger.Error("Connect failure:"+ex.Message, "TcpConnect");
            }

            //Return null, if there was an exception
            return null;
        }

        /// <summary>
        /// Method to close the input TCP client
        /// </summary>
        /// <param name="tcpClient">TcpClient instance - To close</param>
        public void TcpDisConnect(TcpClient tcpClient)
        {
            // Closing an already closed or faulted client is logged rather than thrown, so a
            // disconnect never aborts the caller.
            try
            {
                Logger.Info("TCP Disconnect", "TcpDisConnect");
                //Close the TCP client
                tcpClient.Close();
            }
            catch (Exception ex)
            {
                Logger.Error("Disconnect failure:" + ex.Message, "TcpDisConnect");
            }
        }

        /// <summary>
        /// Method to handle a communication request
        /// </summary>
        /// <param name="transactionRequest">TransactionRequest to send</param>
        /// <param name="tcpClient">TcpClient instance to handle the request</param>
        /// <param name="slaveAddress">Slave id placed in the MBAP header</param>
        /// <param name="transactionId">Current transaction identifier, incremented per attempt</param>
        /// <returns></returns>
        public TransactionResponse HandleCommunicationRequests(TransactionRequest transactionRequest, TcpClient tcpClient, int? slaveAddress, ref ushort transactionId)
        {
            try { 
                List<byte> modbusRequestFrame = new List<byte>();
                List<byte> MBAPHeader = new List<byte>();
                List<byte> DataFrame = new List<byte>();
                var ProtocolId = new byte[2] { 0, 0 }; //Default 0,0 for TCP

                NetworkStream tcpClientStream = tcpClient.GetStream();
                // The timeout setting is in seconds and the stream expects milliseconds; for
                // example 3 becomes 3000 ms.
                tcpClientStream.ReadTimeout = tcpClientStream.WriteTimeout = CommunicationRequestTimeOut * 1000;

                //Get Modbus Transaction frame bytes (includes Function code and Data(0 - 252))
                modbusRequestFrame = _protocolHelper.GetModbusRequestFrame(transactionRequest as ModbusTransactionRequest, false);

                //Add transaction identifiers
                MBAPHeader.AddRange(Shared.Utilities.ConvertTypeToByteArray(transactionId, typeof(UInt16)));

                //Add protocol identifiers (default 0 0 for TCP)
                MBAPHeader.AddRange(ProtocolId);

                //Add length based on the frame bytes + slave id
                MBAPHeader.AddRange(Shared.Utilities.ConvertTypeToByteArray((UInt16)IPAddress.HostToNetworkOrder((short)(modbusRequestFrame.Count + 1)), typeof(UInt16)));

                //Add slave id
                MBAPHeader.Add((byte)(slaveAddress ?? 0));

                // The frame layout is fixed: bytes 0-1 transaction id, 2-3 protocol id, 4-5
                // length, 6 slave id, 7 function code. The retry loop below relies on these
                // offsets.
                DataFrame.AddRange(MBAPHeader);
                DataFrame.AddRange(modbusRequestFrame);

                // The header is built once; each attempt only rewrites bytes 0-1 with the current
                // transaction id, so every retry goes out under a new id.
                var retryCount = 0;
                do
                {
                    try
                    {
                        //Reset the current retry state
                        tryAgain = false;
                        //Write the data - MBAP Header + Modbus frame
                        byte[] mbapHeaderBytes = Shared.Utilities.ConvertTypeToByteArray(transactionId, typeof(UInt16)).ToArray();
                        DataFrame[0] = mbapHeaderBytes[0];
                        DataFrame[1] = mbapHeaderBytes[1];
                        tcpClientStream.Write(DataFrame.ToArray(), 0, DataFrame.Count);

                        //Read the response
                        TransactionResponse transactionResponse = ReadResponse(tcpClientStream, transactionId, DataFrame[6], DataFrame[7]);

                        //Increment the transaction id
                        if (transactionId == UInt16.MaxValue)
                        {
                            transactionId = 0;
                        }
                        else
                        {
                            transactionId++;
                        }

                        //If the response is valid, return the response
                        if (transactionResponse != null)
                        {
                            return transactionResponse;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An attempt that throws, such as a write or read timeout, falls through
                        // to the retry accounting just like a null reply.
                        Logger.Error("HandleComRequests inner exception:" + ex.Message, "HandleCommunicationRequests");

                        //Increment the transaction id
                        if (transactionId == UInt16.MaxValue)
                        {
                            transactionId = 0;
                        }
                        else
                        {
                            transactionId++;
                        }
                    }

                    //check client connection state
                    if (tcpClient.Connected) {
                        retryCount++;
                    } else
                    {
                        retryCount = CommunicationRetryCount;
                    }

                    Logger.Info("Retry count:" + retryCount, "HandleCommunicationRequests");
                    Logger.Info("try again :" + tryAgain.ToString(), "HandleCommunicationRequests");
                }
                while (retryCount < CommunicationRetryCount);
            }
            catch (Exception ex)
            {
                Logger.Error("HandleComRequests:"+ex.Message, "HandleCommunicationRequests");
            }

            // Null means every attempt failed or the frame could not be built; the caller treats
            // it as no reply.
            return null;
        }

        /// <summary>
        /// Returns the matching reply, or null on a read error, a timeout, an exception reply or an
        /// unrelated frame. Its only side effect is setting tryAgain.
        /// </summary>
        private ModbusTransactionResponse ReadResponse(NetworkStream tcpClientStream, ushort transId, byte slaveId, byte functionCode)
        {
            try
            {
                bool readAgain = false;
                do
                {
                    //Read the MBAP Header (6 bytes) 
                    byte[] MBAPHeader = new byte[6];
                    int BytesReceived = 0;
                    // Read may return fewer bytes than asked, so the loop keeps reading until all
                    // six header bytes are in.
                    while (BytesReceived != 6)
                    {
                        int headerChunk = tcpClientStream.Read(MBAPHeader, BytesReceived, 6 - BytesReceived);
                        // A read of zero bytes means the peer closed the connection, so it is
                        // reported as an error instead of looping forever.
                        if (headerChunk == 0) { throw new Exception("MBAP Header resulted in 0 bytes returned."); }
                        BytesReceived += headerChunk;
                    }

                    //Get the length from the MBAP Header
                    UInt16 frameLength = (UInt16)IPAddress.HostToNetworkOrder(BitConverter.ToInt16(MBAPHeader, 4));

                    //Read the following modbus frame bytes
                    byte[] modbusFrame = new byte[frameLength];
                    BytesReceived = 0;
                    while (BytesReceived != frameLength)
                    {
                        int frameChunk = tcpClientStream.Read(modbusFrame, BytesReceived, frameLength - BytesReceived);
                        if (frameChunk == 0) { throw new Exception("Read frame resulted in 0 bytes returned."); }
                        BytesReceived += frameChunk;
                    }

                    //The frame must hold at least the slave id and function code, and an exception code for error frames
                    if (frameLength < 2 || (modbusFrame[1] > 128 && frameLength < 3))
                    {
                        throw new Exception("Read frame length " + frameLength + " is too short.");
                    }

                    //Createa new array of all bytes combined (MBAP Header  +  Frame Bytes)
                    byte[] fullFrame = MBAPHeader.Concat(modbusFrame).ToArray();

                    //build transid
                    UInt16 transidFromResp = (UInt16)fullFrame.Take(2).ToArray().ConvertToType(typeof(UInt16));

                    // A function code above 128 marks a Modbus exception reply, and its exception
                    // code sits at offset 8.
                    if (fullFrame[7] > 128)
                    {
                        //Error frame , will retry the command
                        Logger.Info("frame 7 exception:", "ReadResponse");
                        Logger.Info("frame 8 value:" + fullFrame[8], "ReadResponse");
                        // Exception codes 5 and 6 add a 20 ms pause before the next attempt;
                        // every exception reply makes the attempt return null.
                        if (fullFrame[8] == 5 || fullFrame[8] == 6)
                        {
                            Thread.Sleep(20);

                            tryAgain = true;
                        }
                    }
                    //validate response 
                    else if (fullFrame[6] == slaveId && fullFrame[7] == functionCode)
                    {
                        //compare transid
                        if (transId > transidFromResp && transId - transidFromResp < 3)
                        {
                            //if transId difference within 3, ignore this packet
                            readAgain = true;
                        }
                        else if (transId == transidFromResp)
                        {
                            //Create the transaction response
                            ModbusTransactionResponse transactionResponse = _protocolHelper.CreateModbusResponse(fullFrame[7], fullFrame.Skip(8).Take(frameLength - 2).ToArray(), false);

                            //Return transaction response
                            return transactionResponse;
                        }
                    }
                    //other response drop it
                    else
                    {
                        // A frame that matches neither slave id nor function code ends the read,
                        // and the attempt yields null.
                        readAgain = false;
                    }


                    Logger.Info("readAgain:" + readAgain.ToString(), "ReadResponse");
                }
                while (readAgain);
            }
            catch (Exception ex)
            {
                Logger.Error("HandleComReadResponse:"+ex.Message, "ReadResponse");
            }

            return null;

        }
    }

}
