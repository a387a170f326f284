using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Custom;

namespace SydaRio.DtmManager.Custom
{
    /// <summary>
    /// Holds the list of child DTM infos.
    /// </summary>
    /// <typeparam name="TDeviceAddress">The address type used by the protocol.</typeparam>
    /// <typeparam name="TChildDtmInfo">The type of child DTM info</typeparam>
    public class CustomChildList<TDeviceAddress, TChildDtmInfo>
        where TDeviceAddress : ProtocolDeviceAddress
        where TChildDtmInfo : CustomChildDtmInfo<TDeviceAddress>, new()
    {
        private readonly IDataset _dataset;
        private readonly List<TChildDtmInfo> _childDtms;
        /// <summary>
        /// The whole list is stored as one data subset under this key. Renaming it hides lists that
        /// are already stored.
        /// </summary>
        private const string ChildDtmInfoList = "CustomChildList";

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomChildList{TDeviceAddress,TChildDtmInfo}"/> class.
        /// </summary>
        /// <param name="dataset">The DataSet from which to load the persisted list.</param>
        public CustomChildList(IDataset dataset)
        {
            _dataset = dataset;
            _childDtms = new List<TChildDtmInfo>();
        }

        /// <summary>
        /// Loads the list from a dataset.
        /// </summary>
        public void Load()
        {
            // Cleared first, so a dataset without the subset leaves an empty list and no stale
            // entries.
            _childDtms.Clear();
            var childList = CustomPersistHelper.LoadPersistentData(_dataset, ChildDtmInfoList);

            // Null means nothing has been stored under the key yet.
            if (childList != null)
            {
                MemoryStream memoryStream = null;
                BinaryReader reader = null;
                try
                {
                    memoryStream = new MemoryStream(childList, false);
                    reader = new BinaryReader(memoryStream);
                    // Layout: an Int32 count, then that many records in the format of
                    // TChildDtmInfo.Save. A truncated stream throws partway through and keeps the
                    // entries read so far.
                    var count = reader.ReadInt32();
                    for (var i = 0; i < count; i++)
                    {
                        // Each record fills itself from the reader, so a derived info type can
                        // extend the record by overriding Load and Save together.
                        var childDtmInfo = new TChildDtmInfo();
                        childDtmInfo.Load(reader);
                        _childDtms.Add(childDtmInfo);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader = null;
                    }

                    if (memoryStream != null)
                    {
                        memoryStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the list with transaction mode.
        /// </summary>
        public void SaveWithTransaction()
        {
            // Save opens and closes a dataset transaction around the write.
            this.Save(true);
        }

        /// <summary>
        ///  Saves the list without transaction mode.
        /// </summary>
        public void SaveWithoutTransaction()
        {
            // No transaction is started or closed here. The data is written directly.
            this.Save(false);
        }

        /// <summary>
        /// Adds a new element to the list of child DTM infos.
        /// </summary>
        /// <param name="childDtmInfo">The <see cref="CustomChildDtmInfo{TDeviceAddress}" /> to add.</param>
        public void Add(TChildDtmInfo childDtmInfo)
        {
            if (childDtmInfo == null)
            {
                throw new ArgumentNullException("childDtmInfo");
            }

            // System tags are kept unique on Add because lookups by tag, Remove and Map act only
            // on the first match.
            if (Any(item => item.SystemTag == childDtmInfo.SystemTag))
            {
                throw new FdtOperationFailedException("CustomChildDtmInfo with same system tag already exists.");
            }

            _childDtms.Add(childDtmInfo);
        }

        /// <summary>
        /// Gets the child DTM info with the specified system tag.
        /// </summary>
        /// <param name="dtmSystemTag">The system tag of the child DTM.</param>
        /// <returns>The child DTM info.</returns>
        public TChildDtmInfo GetChildDtmInfo(Guid dtmSystemTag)
        {
            foreach (var childInfo in this._childDtms)
            {
                if (childInfo.SystemTag == dtmSystemTag)
                {
                    return childInfo;
                }
            }

            // Null when no entry has the tag.
            return null;
        }

        /// <summary>
        /// Removes a child DTM info at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            this._childDtms.RemoveAt(index);
        }

        /// <summary>
        /// Insert a child DTM info at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to insert.</param>
        /// <param name="childDtmInfo">The <see cref="CustomChildDtmInfo{TDeviceAddress}" /> to insert.</param>
        public void Insert(int index, TChildDtmInfo childDtmInfo)
        {
            // List index rules apply here and in the other index methods: an index out of range
            // throws ArgumentOutOfRangeException.
            this._childDtms.Insert(index, childDtmInfo);
        }

        /// <summary>
        /// Gets the child DTM info at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to retrieve.</param>
        /// <returns>The item at <paramref name="index" /></returns>
        public TChildDtmInfo GetChildDtmInfoAt(int index)
        {
            return this._childDtms[index];
        }

        /// <summary>
        /// Modified the item of child DTM info at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to retrieve.</param>
        /// <param name="childDtmInfo">The new <see cref="CustomChildDtmInfo{TDeviceAddress}" /> to replace.</param>
        public void ModifyChildDtmInfoAt(int index, TChildDtmInfo childDtmInfo)
        {
            this._childDtms[index] = childDtmInfo;
        }

        /// <summary>
        /// Gets all child DTM infos.
        /// </summary>
        /// <returns>All child DTM infos.</returns>
        public IEnumerable<TChildDtmInfo> GetChildDtmInfos()
        {
            // Returns the live list, not a copy. Changing the list while a caller enumerates it
            // makes the enumeration throw.
            return this._childDtms;
        }

        /// <summary>
        /// Removes the specified child DTM info.
        /// </summary>
        /// <param name="dtmSystemTag">The system tag of the child DTM.</param>
        public void Remove(Guid dtmSystemTag)
        {
            // A tag that is not in the list is ignored.
            var childInfo = this._childDtms.FirstOrDefault(it => it.SystemTag == dtmSystemTag);
            if (childInfo != null)
            {
                this._childDtms.Remove(childInfo);
            }
        }

        /// <summary>
        /// Determines whether any element of the list meets the specified condition.
        /// </summary>
        /// <param name="func">A function to test each element for a condition.</param>
        /// <returns>true if any element of the list meets the specified condition; otherwise, false.</returns>
        public bool Any(Func<TChildDtmInfo, bool> func)
        {
            return this._childDtms.Any(func);
        }

        /// <summary>
        /// Maps the system tag of 
        /// - Already created child DTMs to the new one
        /// and
        /// - Makes the serialNumber invalid
        /// of the given local topology.
        /// </summary>
        /// <param name="newChildTopology">The local topology.</param>
        public void Map(FdtList<ChangedTopologyNodes> newChildTopology)
        {
            if (newChildTopology == null)
            {
                throw new ArgumentNullException("newChildTopology");
            }

            // Nodes are applied in order, and a node whose old tag matches no entry is skipped.
            // The list is not saved here, so the caller must save it to persist the new tags.
            foreach (var changedTopologyNode in newChildTopology)
            {
                var localInfo =
                    this._childDtms.FirstOrDefault(
                        it => it.SystemTag == changedTopologyNode.OldTopologyNode.DtmSystemTag);
                if (localInfo != null)
                {
                    localInfo.ChangeSystemTag(changedTopologyNode.NewTopologyNode.DtmSystemTag);
                    // The serial number is dropped because the new tag refers to a newly created
                    // child.
                    localInfo.ClearSerialNumberAssociated();
                }
            }
        }

        private void Save(bool openTransaction)
        {
            byte[] bytes;
            MemoryStream memoryStream = null;
            BinaryWriter writer = null;
            try
            {
                memoryStream = new MemoryStream();
                writer = new BinaryWriter(memoryStream);
                // The count goes first so Load knows how many records follow.
                writer.Write(this._childDtms.Count);
                foreach (var childDtmInfo in this._childDtms)
                {
                    childDtmInfo.Save(writer);
                }

                // Flushes the writer so all buffered bytes are in the stream before ToArray copies
                // it.
                writer.Flush();
                bytes = memoryStream.ToArray();
            }
            finally
            {
                if (writer != null)
                {
                    writer = null;
                }

                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }

            // The bytes are stored only after they have been fully built, so an exception while
            // writing records leaves the stored data unchanged.
            CustomPersistHelper.SavePersistentData(this._dataset, ChildDtmInfoList, bytes, openTransaction);
        }
    }
}
