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
    /// Represents the interactor of type IDataSubsetDictionary.
    /// </summary>
    internal class DataSubsetDictionaryInteractor : Interactor<IDataSubsetDictionary>, IDataSubsetDictionary
    {
#region IDataSubsetDictionary Members

        public bool TryGetValue(string key, out IDataSubset dataSubset)
        {
            // The out argument cannot pass through a call interactor: the found subset is read
            // back from the closure and wrapped like any other FDT object handed out.
            IDataSubset found = null;
            bool result = InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, bool>(k => WrappedObject.TryGetValue(k, out found), key);
            dataSubset = found == null || found is InteractorBase ? found : (IDataSubset)InteractorFactory.CreateInteractor(found, typeof(IDataSubset), InfrastructureService, this);
            return result;
        }

        public void Add(string key, byte[] data)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Add, key, data);
        }

        public bool Remove(string key)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, bool>(WrappedObject.Remove, key);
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
