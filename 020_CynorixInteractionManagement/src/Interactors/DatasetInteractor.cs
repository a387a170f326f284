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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDataset.
    /// </summary>
    internal class DatasetInteractor : Interactor<IDataset>, IDataset
    {
#region IDataset Members

        public Guid FormatId
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("FormatId", () => WrappedObject.FormatId);
            }
            set
            {
                InfrastructureService.CreatePropertyInteractor(this).PropertySet("FormatId", v => WrappedObject.FormatId = v, value);
            }
        }

        public IDataSubsetDictionary InstanceData
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("InstanceData", () => WrappedObject.InstanceData);
            }
        }

        public LockResult StartTransaction()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.StartTransaction);
        }

        public void CommitTransaction()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.CommitTransaction);
        }

        public void CloseTransaction(bool commit)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.CloseTransaction, commit);
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
