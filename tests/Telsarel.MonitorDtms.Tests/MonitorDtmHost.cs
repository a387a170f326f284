using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using static Fdt.UserInfo;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;

namespace Telsarel.MonitorDtms.Tests
{
    /// <summary>A DTM loaded by the runtime stand-in from its assemblies, with its parent channel to a device stand-in.</summary>
    public class MonitorDtmHost
    {
        public MonitorDtmHost(IChildCommunication parent, params Assembly[] assemblies)
        {
            Runtime = new DtmRuntime(parent, UserLevel.Maintenance, assemblies);
        }

        public DtmRuntime Runtime { get; }

        public ICoreDeviceModel Model => (ICoreDeviceModel)Runtime.DeviceModel;

        /// <summary>Goes online as the frame asks it to; true when the device was connected and checked.</summary>
        public bool GoOnline()
        {
            var communication = (CoreDeviceCommunication)Model.CoreDeviceCommunication;
            // A timeout and retry count of one make a missing device fail fast instead of stalling
            // the test.
            communication.CommunicationRequestTimeOut = 1;
            communication.CommunicationRetryCount = 1;
            ((ICommunicationController)communication).StartCommunication(Cynorix.Dtm.ConnectMode.Normal);
            // These settings must be in place before StartCommunication; after it, the call waits
            // up to 10000 for the connect signal.
            return communication.WaitForConnectSignal(10000);
        }

        public void Upload() => Model.OnlineOperations.EndReadDataFromDevice(Model.OnlineOperations.BeginReadDataFromDevice(null, null, null));

        public void Download() => Model.OnlineOperations.EndWriteDataToDevice(Model.OnlineOperations.BeginWriteDataToDevice(null, null, null));

        /// <summary>
        /// Asks for the one key, with a null value, and blocks on Result until the value comes
        /// back.
        /// </summary>
        public string Read(string key) => Model.InstanceDataSource.ReadData(Ids(key)).Result[key];

        public void Write(string key, string value) => Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { key, value } })).Wait();

        /// <summary>Sends a UI request to the handler of the function, as a page does.</summary>
        public object Request(int functionId, Telsarel.Core.Shared.Topic topic, object payload)
        {
            var request = new CoreRequestMessage(topic, null) { Payload = payload };
            var response = Model.FunctionMessageHandlers[functionId].HandleMessage(new[] { request }).Single();
            // The error text is passed as the assert message, so a failing handler reports why it
            // failed.
            Xunit.Assert.True(string.IsNullOrEmpty(response.Error), response.Error);
            return response.Payload;
        }

        /// <summary>
        /// Every key maps to null, the form a read request takes; a duplicated key makes
        /// ToDictionary throw.
        /// </summary>
        public static CoreParameterDataIdValue Ids(params string[] keys) => new CoreParameterDataIdValue(keys.ToDictionary(k => k, k => (string)null));
    }
}
