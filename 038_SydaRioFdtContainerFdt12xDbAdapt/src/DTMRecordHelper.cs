/*
 * Exposes one DBRecordNode as an IDTMRecord that loads and saves a DTM's engineering data, DTM
 * data and custom attributes. Each operation first requires the passed dtmID to equal the node's
 * RowName. It then reads or writes the named slot on the node using the helper's LockId, passing
 * RecordType.DTM on saves. Any exception, including an ID mismatch, is rethrown as an
 * operation-specific exception with the original as InnerException.
 */
using System;
using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter    
{
	/// <summary>
	/// Summary description for DTMRecordHelper.
	/// </summary>
    internal class DTMRecordHelper : DBRecordHelper, IDTMRecord
    {
		#region Constructors, Destructors
		
		/// <summary>
		/// Constructs a new instance of this object
		/// </summary>
        public DTMRecordHelper(DBRecordNode recordNode)
            : base(recordNode)
        {
            
        }

        /// <summary>
        /// Assigns the project lock's id to LockId, which every load and save below passes to the
        /// node.
        /// </summary>
        public DTMRecordHelper(DBRecordNode recordNode, Guid projectLock)
            : base(recordNode)
        {
            LockId = projectLock;
        }

		/// <summary>
		/// Constructs a new instance of this object
		/// </summary>
        public DTMRecordHelper(DBRecordNode recordNode, Guid projectLock, OEMFDTContainer.Runtime.UserInformation userInfo)
            : base(recordNode)
        {
            LockId = projectLock;
            // Also stores the user information on the node itself, so anything else holding the
            // same node sees it.
            recordNode.CurrentUserInformation = userInfo;
        }

		#endregion //Methods


        #region IDTMRecord Members

        void IDTMRecord.SaveEngineeringData(string dtmID, byte[] engineeringData)
        {
            try
            {
                // The check sits inside the try, so a mismatch reaches the caller as
                // SaveEngineeringDataException with the ArgumentException as inner. For example,
                // dtmID "A" against RowName "B" fails before any data is written.
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                // Engineering data and DTM data use separate slots on the same node,
                // EngineeringData and DTM.
                RecordNode.SaveData("EngineeringData", engineeringData, this.LockId, RecordType.DTM);
            }
            catch (Exception exc)
            {
                throw new SaveEngineeringDataException(DBRecordResourceManager.GetString("SaveRecordEngineeringDataError"), exc);
            }
        }

        byte[] IDTMRecord.LoadEngineeringData(string dtmID)
        {
            try
            {
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                // Reads the EngineeringData slot under the same LockId that the save uses.
                return RecordNode.LoadData("EngineeringData", this.LockId);
            }
            catch (Exception exc)
            {
                throw new LoadEngineeringDataException(DBRecordResourceManager.GetString("LoadRecordEngineeringDataError"), exc);
            }
        }

        void IDTMRecord.SaveDTMData(string dtmID, byte[] configData)
        {
            try
            {
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                RecordNode.SaveData("DTM", configData, this.LockId, RecordType.DTM);
            }
            catch (Exception exc)
            {
                throw new SaveDTMDataException(DBRecordResourceManager.GetString("SaveRecordDTMDataError"), exc);
            }
        }

        byte[] IDTMRecord.LoadDTMData(string dtmID)
        {
            try
            {
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                return RecordNode.LoadData("DTM", this.LockId);
            }
            catch (Exception exc)
            {
                throw new LoadDTMDataException(DBRecordResourceManager.GetString("LoadRecordDTMDataError"), exc);
            }
        }


        void IDTMRecord.SaveCustomAttributes(string dtmID, string customAttributesData)
        {
            try
            {
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                // Custom attributes are passed as a string, unlike the byte arrays above, and are
                // read back with LoadStringData.
                RecordNode.SaveData("CustomAttributes", customAttributesData, this.LockId, RecordType.DTM);
            }
            catch (Exception exc)
            {
                throw new SaveCustomAttributesDataException(DBRecordResourceManager.GetString("SaveRecordCustomAttributesDataError"), exc);
            }
        }

        string IDTMRecord.LoadCustomAttributes(string dtmID)
        {
            try
            {
                if (dtmID != RecordNode.RowName)
                {
                    throw new ArgumentException(DBRecordResourceManager.GetString("InvalidDTMId"));
                }
                return RecordNode.LoadStringData("CustomAttributes", this.LockId);
            }
            catch (Exception exc)
            {
                throw new LoadCustomAttributesDataException(DBRecordResourceManager.GetString("LoadRecordCustomAttributesDataError"), exc);
            }
        }

        string IDTMRecord.DTMID
        {
            get
            {
                // This is the same RowName that every ID check compares against, so passing this
                // value back satisfies those checks.
                return RecordNode.RowName;
            }
        }

        #endregion
    }
}
