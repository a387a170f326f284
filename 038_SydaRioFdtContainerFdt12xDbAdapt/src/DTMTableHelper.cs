using System;
using System.Text;
using System.Resources;
using System.Reflection;
using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	/// <summary>
	/// Summary description for DTMTableHelper.
	/// </summary>
    internal class DTMTableHelper : IDTMTable
    {
        #region Members

        private ProjectRecordTable m_projectRecordTable;
        private Guid m_lockId;                  //Token for table
        #endregion
        #region ResourceManagers
        /// <summary>
        /// For loading the resource strings (for exceptions)
        /// </summary>
        protected ResourceManager resourcemanager;
        #endregion
        #region Construction and destruction
        
        /// <summary>
        /// Constructs an instance of this object
        /// </summary>
        public DTMTableHelper(ProjectRecordTable projectRecordTable, Guid lockId)
        {
            m_projectRecordTable = projectRecordTable;
            m_lockId = lockId;
            // The base name must match the embedded resource, or GetString throws
            // MissingManifestResourceException.
            resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",Assembly.GetExecutingAssembly());
        }

        #endregion

        #region IDTMTable Members

        /// <summary>
        /// Append a unique DTM row to the ConfigHelper table
        /// </summary>
        /// <param name="dtmID">ID of the DTM to put into the row</param>
        IDTMRecord IDTMTable.Add(string dtmID)
        {
            //Initialize recordData inside the row.
            try
            {
                // The returned helper is built with the one-argument constructor, so it does not
                // receive this table's lock id.
                return new DTMRecordHelper(m_projectRecordTable.AddRow(m_lockId, dtmID));
            }
            catch (Exception exc)
            {
                throw new AddDTMRowException(resourcemanager.GetString("AddDTMRowException"), exc);
            }
        }

        /// <summary>
        /// Remove a row from the ConfigHelper table
        /// </summary>
        /// <param name="dtmID">ID of the DTM to remove</param>
        void IDTMTable.RemoveDTM(string dtmID)
        {
            try
            {
                m_projectRecordTable.RemoveRow(m_lockId, dtmID);
            }
            catch (Exception exc)
            {
                throw new RemoveDTMRowException(resourcemanager.GetString("RemoveDTMRowException"), exc);
            }
        }

        /// <summary>
        /// Locate a DTM record inside the ConfigHelper table
        /// </summary>
        /// <param name="dtmID">ID of the DTM to locate</param>
        /// <returns>DTM record for that row; throws if not found</returns>
        IDTMRecord IDTMTable.this[string dtmID]
        {
            get
            {
                try
                {
                    // Rows.Find searches the primary key. A table without one throws
                    // MissingPrimaryKeyException, and the catch below turns that into
                    // KeyNotFoundException.
                    DBRecordNode recordNode = (DBRecordNode)m_projectRecordTable.Rows.Find(dtmID);

                    if (recordNode != null)
                    {
                        return new DTMRecordHelper(recordNode);
                    }
                    else
                    {
                        throw new KeyNotFoundException(resourcemanager.GetString("KeyNotFound"));
                    }
                }
                catch
                {
                    // Every failure, including the not-found thrown just above, is rethrown as a
                    // new KeyNotFoundException with no inner exception.
                    throw new KeyNotFoundException(resourcemanager.GetString("KeyNotFound"));
                }
            }
        }

        /// <summary>
        /// Locate a DTM record inside the ConfigHelper table
        /// </summary>
        /// <param name="index">Index of the DTM record</param>
        /// <returns>DTM record for that row</returns>
        IDTMRecord IDTMTable.this[int index]
        {
            get
            {
                try
                {
                    // An index below 0 or at or above Count throws IndexOutOfRangeException, which
                    // is mapped to ArgumentOutOfRangeException.
                    DBRecordNode recordNode = (DBRecordNode)m_projectRecordTable.Rows[index];

                    if (recordNode != null)
                    {
                        return new DTMRecordHelper(recordNode);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                catch
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Determine the number of DTM records inside the ConfigHelper table
        /// </summary>
        /// <returns>Number of DTM records</returns>
        int IDTMTable.Count()
        {
            // DataRowCollection.Count includes rows marked deleted until AcceptChanges is called.
            return m_projectRecordTable.Rows.Count;
        }

        #endregion
    }
}
