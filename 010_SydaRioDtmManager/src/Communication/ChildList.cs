using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Utils;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// Represents a list of ChildDtmInfo instances.
    /// </summary>
    public class ChildList<TDeviceAddress, TChildDtmInfo>
        where TDeviceAddress : ProtocolDeviceAddress 
        where TChildDtmInfo : ChildDtmInfo<TDeviceAddress>, new()
    {
        private readonly IDataset _dataset;
        private readonly List<TChildDtmInfo> _childDtms;
        /// <summary>
        /// Dataset key for the serialized list. Load and Save must use the same key.
        /// </summary>
        private const string ChildDtmInfoList = "ChildList";

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildList{TDeviceAddress, TChildDtmInfo}"/> class.
        /// </summary>
        /// <param name="dataset">An <see cref="IDataset"/> object.</param>
        public ChildList(IDataset dataset)
        {
            this._dataset = dataset;
            this._childDtms = new List<TChildDtmInfo>();
        }

        /// <summary>
        /// Loads the child list from the Cbx200 dataset.
        /// </summary>
        public void Load()
        {
            // The list is cleared first so a reload replaces entries instead of appending them.
            // With nothing stored, the list stays empty.
            this._childDtms.Clear();
            byte[] arr = PersistHelper.LoadPersistentData(this._dataset, ChildDtmInfoList);

            // Null means nothing has been persisted under the key yet.
            if (arr != null)
            {
                MemoryStream memoryStream = null;
                BinaryReader binaryReader = null;

                try
                {
                    memoryStream = new MemoryStream(arr, false);
                    binaryReader = new BinaryReader(memoryStream);

                    // This is the count prefix written by Save. Entries follow back to back with
                    // no separators, so one misread entry misaligns all later ones. If an entry
                    // throws, the children read before it stay in the list.
                    int numberOfChildren = binaryReader.ReadInt32();
                    for (var ii = 0; ii < numberOfChildren; ii++)
                    {
                        // The new() constraint lets a subclass's Load override read its own extra
                        // fields.
                        var childDtmInfo = new TChildDtmInfo();
                        childDtmInfo.Load(binaryReader);
                        this._childDtms.Add(childDtmInfo);
                    }
                }
                finally
                {
                    // The reader is disposed before its stream. Both are null-checked because
                    // construction can fail part way.
                    if (binaryReader != null)
                    {
                        binaryReader.Dispose();
                    }

                    if (memoryStream != null)
                    {
                        memoryStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the child list to the Cbx200 dataset with a transaction.
        /// </summary>
        public void SaveWithTransaction()
        {
            Save(true);
        }

        /// <summary>
        /// Saves the child list without using a transaction.
        /// </summary>
        public void SaveWithoutTransaction()
        {
            Save(false);
        }

        /// <summary>
        /// Adds child DTM info.
        /// </summary>
        /// <param name="childDtmInfo">Child DTM info.</param>
        public void Add(TChildDtmInfo childDtmInfo)
        {
            if (childDtmInfo == null)
            {
                throw new ArgumentNullException("childDtmInfo");
            }

            // System tags are unique within the list. GetChildDtmInfo, Remove and Map all look
            // children up by tag and take the first match.
            if (Any(item => item.SystemTag == childDtmInfo.SystemTag))
            {
                throw new FdtOperationFailedException("ChildDtmInfo with same system tag already exists.");
            }

            this._childDtms.Add(childDtmInfo);
        }

        /// <summary>
        /// Gets the child DTM info.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <returns>The requested <typeparamref name="TChildDtmInfo" /> instance or null.</returns>
        public TChildDtmInfo GetChildDtmInfo(Guid dtmSystemTag)
        {
            foreach (TChildDtmInfo processDataItem in this._childDtms)
            {
                if (processDataItem.SystemTag == dtmSystemTag)
                {
                    return processDataItem;
                }
            }

            // Returns null when no child has the tag.
            return default(TChildDtmInfo);
        }

        /// <summary>
        /// Gets the child DTMs.
        /// </summary>
        public IEnumerable<TChildDtmInfo> GetChildDtmInfos()
        {
            // This returns the live list, not a copy. Calling Add or Remove while enumerating it
            // throws InvalidOperationException.
            return this._childDtms;
        }

        /// <summary>
        /// Removes the child DTM info.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        public void Remove(Guid dtmSystemTag)
        {
            var childDtmInfo = this._childDtms.FirstOrDefault(it => it.SystemTag == dtmSystemTag);

            if (childDtmInfo != null)
            {
                // Unknown tags are ignored without error.
                this._childDtms.Remove(childDtmInfo);
            }
        }

        public bool Any(Func<TChildDtmInfo, bool> func)
        {
            return this._childDtms.Any(func);
        }

        public void Map(FdtList<ChangedTopologyNodes> newChildTopology)
        {
            if (newChildTopology == null)
            {
                throw new ArgumentNullException("newChildTopology");
            }

            foreach (var changedTopologyNode in newChildTopology)
            {
                // A node whose old tag matches no child is skipped. Children not named in
                // newChildTopology keep their tags.
                var childDtmInfo = this._childDtms.FirstOrDefault(it => it.SystemTag == changedTopologyNode.OldTopologyNode.DtmSystemTag);
                if (childDtmInfo != null)
                {
                    childDtmInfo.ChangeSystemTag(changedTopologyNode.NewTopologyNode.DtmSystemTag);
                }
            }
        }

        // Persists the Cbx200 dataset.
        // openTransaction indicates whether a transaction should be performed when the data are saved to the dataset.
        private void Save(bool openTransaction)
        {
            // prepair the memory to be persisted
            byte[] bytes;

            using (var memoryStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memoryStream))
                {
                    // The count is written first so Load knows how many entries to read.
                    binaryWriter.Write(this._childDtms.Count);
                    foreach (TChildDtmInfo processData in this._childDtms)
                    {
                        processData.Save(binaryWriter);
                    }

                    // Flushing ensures everything written is in the memory stream before ToArray
                    // copies it.
                    binaryWriter.Flush();

                    // store the childlist
                    bytes = memoryStream.ToArray();
                }
            }

            // The dataset is written only after every child has serialized. An exception in any
            // child's Save leaves the stored data unchanged.
            PersistHelper.SavePersistentData(this._dataset, ChildDtmInfoList, bytes, openTransaction);
        }
    }
}
