/*
 * Gives the DTM catalogue record node a lock check and XML load and save under the helper's
 * LockId. Lock refuses when the catalogue file exists and is read-only, and otherwise defers to
 * the base lock. Load and Save pass the DTMCatalogue key and LockId to the record node. Any
 * failure is wrapped in a catalogue-specific exception that keeps the original as the inner
 * exception.
 */
using System;
using System.Resources;
using System.Globalization;
using System.IO;
using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter    
{
	/// <summary>
	/// Summary description for DTMCatalogueRecordHelper.
	/// </summary>
    internal class DTMCatalogueRecordHelper : DBRecordHelper, IDTMCatalogRecord
    {

		#region Class Members

        #region Storage for file name
        /// <summary>
        /// Path of the catalogue file; only the read-only check in Lock uses it.
        /// </summary>
        private string m_dtmCatalogueLocation;
        #endregion

		#endregion //Class Members
		#region Class Methods
        /// <summary>
        /// Locking the node means, being locked for read or write purposes
        ///  </summary>
        /// <param name="userInformation">the current user information</param>
        /// <param name="lockedByUser">filled with user information about the presently locking user</param>
        /// <returns>returns true in case of successful locking</returns>
        public override bool Lock(OEMFDTContainer.Runtime.UserInformation userInformation, out OEMFDTContainer.Runtime.UserInformation lockedByUser)
        {
            // A missing file skips the check, so a catalogue that has not been written yet can
            // still be locked.
            if (File.Exists(m_dtmCatalogueLocation))
            {
                FileAttributes attrib = File.GetAttributes(m_dtmCatalogueLocation);
                if ((attrib & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
                {
                    // The message joins two resource strings with a space. lockedByUser is never
                    // assigned on this path because the method exits by throwing.
                    throw new LockRecordException(String.Format(CultureInfo.InvariantCulture,"{0} {1}", DBRecordResourceManager.GetString("LockRecordError"), DBRecordResourceManager.GetString("LockRecordReadonlyFileError")));
                }
            }
            return base.Lock(userInformation, out lockedByUser);
        }

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        public DTMCatalogueRecordHelper(DBRecordNode recordNode, string dtmCatalogueLocation)
            : base(recordNode)
        {
            m_dtmCatalogueLocation = dtmCatalogueLocation;
        }
     
		#endregion Class Methods


        #region IDTMCatalogRecord Members

        string IDTMCatalogRecord.Load()
        {
            string result;
            try
            {
                result = RecordNode.LoadCatalogueData("DTMCatalogue", this.LockId);
                return result;
            }
            catch (Exception Ex)
            {
                // Every exception is rewrapped whatever its type, so callers only see
                // LoadDTMCatalogueException with the cause as InnerException.
                throw new LoadDTMCatalogueException(DBRecordResourceManager.GetString("LoadCatalogueError"), Ex);
            }
        }

        void IDTMCatalogRecord.Save(string xmlDTMCatalog)
        {
            try
            {
                RecordNode.SaveCatalogueData("DTMCatalogue", xmlDTMCatalog, this.LockId);
            }
            catch(Exception Ex)
            {
                // Failures on save are wrapped the same way, as SaveDTMCatalogueException with the
                // original as InnerException.
                throw new SaveDTMCatalogueException(DBRecordResourceManager.GetString("SaveCatalogueError"), Ex);
            }
        }

        #endregion
    }
}
