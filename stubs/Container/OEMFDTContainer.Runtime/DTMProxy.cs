// Stand-in for an opened DTM: connects and disconnects, loads parameters from and stores them to the
// device (reporting state, progress and the finished transfer through the project's DTM list events),
// offers its standard functions and one channel per supported protocol. No device is attached: a load
// keeps the instance data, a store reports it as written.
using System;
using System.Linq;
using Cynorix.Dtm.Functions;
using Fdt;

namespace OEMFDTContainer.Runtime
{
    public class DTMProxy : IDTMProxy
    {
        public const int ParameterizeFunctionId = 1;
        public const int ObserveFunctionId = 2;

        private readonly DTMListItem _item;
        private readonly DTMList _list;

        public DTMProxy(DTMListItem item, DTMList list)
        {
            _item = item;
            _list = list;
        }

        public string TAG
        {
            get { return _item.TAG; }
            set
            {
                _item.TAG = value;
                _list.Events.OnDTMParameterChanged(this, _item.DTMID);
            }
        }

        public DTMStateEnum DTMState
        {
            get { return _item.DTMState; }
        }

        public TypeInfoProvider DTMDeviceTypeInfo
        {
            get { return _item.DTMTypeInfo; }
        }

        public FDTVersion FdtVersion
        {
            get { return _item.DTMTypeInfo.SupportedFDTVersion; }
        }

        public SupportedTransfer SupportedOnlineTransfer
        {
            get { return SupportedTransfer.Both; }
        }

        public bool HasCommChannels
        {
            get { return _item.DTMTypeInfo.SupportedProtocols.Length > 0; }
        }

        public ICommChannelProxyList CommChannels
        {
            get
            {
                BusCategory[] protocols = _item.DTMTypeInfo.SupportedProtocols;
                return new CommChannelProxyList(protocols.Select((p, i) =>
                    (ICommChannelProxy)new CommChannelProxy("Channel" + (i + 1), p.ProtocolName, new[] { p })));
            }
        }

        public bool IsGUIOpened
        {
            get { return _item.OpenFunctionId.HasValue; }
        }

        public FunctionInfo DTMFunctions
        {
            get
            {
                bool online = _item.DTMState == DTMStateEnum.csOnline || _item.DTMState == DTMStateEnum.csOnlineExtended;
                var items = new FdtList<FunctionItem>
                                {
                                    new ExecutableFunction { FunctionId = ParameterizeFunctionId, Label = "Parameter", ApplicationId = Fdt.ApplicationId.fdtParameterize, Enabled = true },
                                    new ExecutableFunction { FunctionId = ObserveFunctionId, Label = "Observe", ApplicationId = Fdt.ApplicationId.fdtObserve, Enabled = online }
                                };
                return new FunctionInfo { DefaultFunctionId = ParameterizeFunctionId, FunctionItems = items };
            }
        }

        public void ExecuteFunction(FunctionItem function)
        {
            ExecutableFunction executable = function as ExecutableFunction;
            if (executable == null || !executable.Enabled)
            {
                throw new InvalidOperationException("The function cannot be executed.");
            }
            _item.OpenFunctionId = executable.FunctionId;
            _list.Events.OnDTMChanged(this, _item.DTMID);
        }

        public void ExecuteDefaultFunction()
        {
            FunctionInfo functions = DTMFunctions;
            ExecuteFunction(functions.FunctionItems.OfType<ExecutableFunction>().First(f => f.FunctionId == functions.DefaultFunctionId));
        }

        public void UploadParameters()
        {
            Transfer(success => _list.Events.OnDTMUploadFinished(this, _item.DTMID, success));
            _list.Events.OnDTMParameterChanged(this, _item.DTMID);
        }

        public void DownloadParameters()
        {
            Transfer(success => _list.Events.OnDTMDownloadFinished(this, _item.DTMID, success));
        }

        public void CancelOperation()
        {
            if (_item.DTMState == DTMStateEnum.csBusy)
            {
                SetState(DTMStateEnum.csOnline);
            }
        }

        public void GoOnline(ConnectMode connectMode)
        {
            SetState(connectMode == ConnectMode.cmOnlineExtended ? DTMStateEnum.csOnlineExtended : DTMStateEnum.csOnline);
        }

        public void GoOffline(bool force)
        {
            SetState(DTMStateEnum.csOffline);
        }

        /// <summary>Numbers the given children 1, 2, ... after the addresses already given out by this parent.</summary>
        public void SetChildBusAddresses(string[] childDtmIds)
        {
            const string busAddress = "BusAddress";
            int next = _list.Count(i => i.CustomAttributes.Exists(busAddress) && i.CustomAttributes["ParentId"] == _item.DTMID) + 1;
            foreach (string childId in childDtmIds)
            {
                ICustomAttributes attributes = _list[childId].CustomAttributes;
                attributes["ParentId"] = _item.DTMID;
                attributes[busAddress] = (next++).ToString();
            }
        }

        public void Dispose()
        {
        }

        private void Transfer(Action<bool> finished)
        {
            DTMStateEnum state = _item.DTMState;
            if (state != DTMStateEnum.csOnline && state != DTMStateEnum.csOnlineExtended)
            {
                throw new InvalidOperationException("The DTM is not connected.");
            }
            SetState(DTMStateEnum.csBusy);
            for (int progress = 0; progress <= 100; progress += 50)
            {
                _list.Events.OnDTMProgress(this, _item.DTMID, progress, "Transfer", true);
            }
            SetState(state);
            finished(true);
        }

        private void SetState(DTMStateEnum state)
        {
            _item.DTMState = state;
            _list.Events.OnDTMStateChanged(this, _item.DTMID, state, null);
        }
    }
}
