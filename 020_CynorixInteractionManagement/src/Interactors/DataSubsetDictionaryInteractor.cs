/*
 * Presents an IDataSubsetDictionary through synchronous call interactors. The indexer, both Add
 * overloads, Clear, ContainsKey, Remove and enumeration each create one and run the wrapped member
 * through it. TryGetValue instead runs a lambda that stores the found subset in a local, then
 * wraps that subset itself with InteractorFactory, passing InfrastructureService and this
 * interactor. The non-generic enumerator delegates to the generic one.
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
using System.Collections;
using System.Collections.Generic;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDataSubsetDictionary.
    /// </summary>
    internal class DataSubsetDictionaryInteractor : Interactor<IDataSubsetDictionary>, IDataSubsetDictionary
    {
#region IDataSubsetDictionary Members
        public IDataSubset this[string key]
        {
            // An indexer cannot be passed as a method group, so a lambda taking the key stands in
            // for WrappedObject[k].
            get { return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, IDataSubset>(k => WrappedObject[k], key); }
        }

        public IDataSubset Add(string key, byte[] data)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, byte[], IDataSubset>(WrappedObject.Add, key, data);
        }

        /// <summary>
        /// The overload with a descriptor uses the four-type MethodCall: three arguments plus the
        /// IDataSubset result.
        /// </summary>
        public IDataSubset Add(string key, byte[] data, string descriptor)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, byte[], string, IDataSubset>(WrappedObject.Add, key, data, descriptor);
        }

        public void Clear()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Clear);
        }

        public bool ContainsKey(string key)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, bool>(WrappedObject.ContainsKey, key);
        }

        public bool Remove(string key)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, bool>(WrappedObject.Remove, key);
        }


        public IEnumerator<KeyValuePair<string, IDataSubset>> GetEnumerator()
        {
            // Only obtaining the enumerator goes through the call interactor. Iterating afterwards
            // calls MoveNext on whatever object came back, outside any interactor created here.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<IEnumerator<KeyValuePair<string, IDataSubset>>>(WrappedObject.GetEnumerator);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes the non-generic IEnumerable call to the generic GetEnumerator, so both take
            // the same path.
            return GetEnumerator();
        }

        public bool TryGetValue(string key, out IDataSubset dataSubset)
        {
            // The out argument cannot pass through a call interactor: the found subset is read
            // back from the closure and wrapped like any other FDT object handed out.
            IDataSubset found = null;
            bool result = InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, bool>(k => WrappedObject.TryGetValue(k, out found), key);
            // A null result stays null, and a subset that is already an InteractorBase is passed
            // through, so it is not wrapped twice. Any other subset is wrapped as IDataSubset. For
            // example, a missing key yields false from the wrapped call and a null out value.
            dataSubset = found == null || found is InteractorBase ? found : (IDataSubset)InteractorFactory.CreateInteractor(found, typeof(IDataSubset), InfrastructureService, this);
            return result;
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
