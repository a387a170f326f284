/*
 * Wraps an IChannels. Both property reads go through a property interactor, which is given the
 * property name and a lambda that reads the wrapped object. The wrapped object's ChannelsChanged
 * is forwarded to this interactor's own ChannelsChanged through an event interactor.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using System.Collections.Generic;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IChannels.
    /// </summary>
    internal class ChannelsInteractor : Interactor<IChannels>, IChannels
    {
#region IChannels Members
        public event ChannelsChangedEventHandler ChannelsChanged;

        public CommunicationChannelInfo CommunicationChannelInfos
        {
            // The lambda delays reading the wrapped property until the property interactor runs
            // it.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<CommunicationChannelInfo>("CommunicationChannelInfos", () => WrappedObject.CommunicationChannelInfos); }
        }

        public IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IEnumerable<KeyValuePair<string, ICommunicationChannel>>>("CommunicationChannels", () => WrappedObject.CommunicationChannels); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Subscribes the forwarding method, so every change raised by the wrapped object
            // reaches InvokeChannelsChanged.
            WrappedObject.ChannelsChanged += new ChannelsChangedEventHandler(InvokeChannelsChanged);

        }

        protected override void RemoveEventHandlers()
        {
            // Removing with a fresh delegate still works, because delegate removal compares target
            // and method, and these match the delegate that was added.
            WrappedObject.ChannelsChanged -= new ChannelsChangedEventHandler(InvokeChannelsChanged);

        }
        #endregion
        #region IChannels event invocation

        private void InvokeChannelsChanged(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo)
        {
            // Hands over the event field as it is at this moment, together with the event name and
            // both arguments, so the event interactor raises it for this interactor's subscribers.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, CommunicationChannelInfo>("ChannelsChanged", ChannelsChanged, dtmSystemTag, communicationChannelInfo);
        }

        #endregion
    }
}
