/*
 * Wraps an IDataSubset. Reading Key and Descriptor goes through property interactors, and reading
 * or writing its bytes goes through synchronous call interactors, each created per access by
 * InfrastructureService. Descriptor is the only settable member.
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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDataSubset.
    /// </summary>
    internal class DataSubsetInteractor : Interactor<IDataSubset>, IDataSubset
    {
#region IDataSubset Members
        public string Descriptor
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("Descriptor", () => WrappedObject.Descriptor); }
            // The setter hands the value and an assigning lambda to PropertySet, so the wrapped
            // assignment runs inside the property interactor.
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<string>("Descriptor", v => WrappedObject.Descriptor = v, value); }
        }

        public string Key
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("Key", () => WrappedObject.Key); }
        }

        public byte[] ReadData()
        {
            // The byte array comes back as the wrapped ReadData returns it; no copy is made here.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<byte[]>(WrappedObject.ReadData);
        }

        public void WriteData(byte[] data)
        {
            // The caller's array is passed through unchanged via the single-argument MethodCall
            // overload.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<byte[]>(WrappedObject.WriteData, data);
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
