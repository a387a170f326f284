/*
 * Adapts ProjectRecordTable rows to the ITopologyRecord and ITopologyTable interfaces.
 * TopologyTableHelper keeps a table and a lock id, sends add and remove to the table's
 * lock-checked AddRow and RemoveRow, and wraps rows it finds in TopologyRecordHelper objects.
 * TopologyRecordHelper first checks that each node id it receives matches its row's RowName. It
 * then loads or saves engineering data and custom attributes through that row, passing its LockId
 * and, on saves, RecordType.Topology. Failures are rethrown as operation-specific exceptions with
 * a localized message and the original as inner exception.
 */
using System;
using System.Resources;
using System.Data; 
using System.Xml.Serialization;
using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;   

#region Helper classes

namespace SydaRio.FdtContainer.Fdt12xDbAdapter {
  internal class TopologyRecordHelper : DBRecordHelper, ITopologyRecord {
    
    public TopologyRecordHelper(DBRecordNode recordNode) : base(recordNode) { }

    /// <summary>
    /// Stores the project lock so later saves and loads pass it to the row.
    /// </summary>
    public TopologyRecordHelper(DBRecordNode recordNode, Guid projectLock) : base(recordNode) {
        this.LockId = projectLock;
    }

    /// <summary>
    /// Also sets the current user information on the row itself, not on the helper.
    /// </summary>
    public TopologyRecordHelper(DBRecordNode recordNode, Guid projectLock, OEMFDTContainer.Runtime.UserInformation userInfo) : base(recordNode) {
        this.LockId = projectLock;
        recordNode.CurrentUserInformation = userInfo;
    }

    #region IFdtContainerToplogyDataDB Members

    String ITopologyRecord.NodeID {
        get {
            return RecordNode.RowName;
        }
    }

    #endregion

    #region IFdtContainerToplogyDataDB Members

    /// <summary>
    /// nodeID must equal the row's RowName exactly, since string != is ordinal and case-sensitive.
    /// For example, "Node1" against a row named "node1" throws ArgumentException, which is then
    /// wrapped in SaveEngineeringDataException.
    /// </summary>
    void ITopologyRecord.SaveEngineeringData(String nodeID, byte[] engineeringData) {
        try {
            if (nodeID != RecordNode.RowName) {
                throw new System.ArgumentException(DBRecordResourceManager.GetString("InvalidToplogyId"));
            }

            RecordNode.SaveData("EngineeringData", engineeringData, LockId, RecordType.Topology);
        } catch (Exception e) {
            throw new SaveEngineeringDataException(DBRecordResourceManager.GetString("SaveRecordEngineeringDataError"), e);
        }
    }

    byte[] ITopologyRecord.LoadEngineeringData(string nodeID) {
        try {
            if (nodeID != RecordNode.RowName) {
                throw new System.ArgumentException(DBRecordResourceManager.GetString("InvalidToplogyId"));
            }

            // Reads bytes by the column name EngineeringData. Custom attributes below go through
            // LoadStringData instead.
            return RecordNode.LoadData("EngineeringData", LockId); 
        } catch (Exception e) {
            throw new LoadEngineeringDataException(DBRecordResourceManager.GetString("LoadRecordEngineeringDataError"), e);
        }
    }

    #endregion

    #region IFdtContainerToplogyCustomAttributesDataDB Members

    void ITopologyRecord.SaveCustomAttributes(String nodeID, String customAttributesData) {
        try {
            if (nodeID != RecordNode.RowName) {
                throw new System.ArgumentException(DBRecordResourceManager.GetString("InvalidToplogyId"));
            }

            RecordNode.SaveData("CustomAttributes", customAttributesData, LockId, RecordType.Topology);
        } catch (Exception e) {
            throw new SaveCustomAttributesDataException(DBRecordResourceManager.GetString("SaveRecordCustomAttributesDataError"), e);
        }
        
    }

    String ITopologyRecord.LoadCustomAttributes(String nodeID) {
        try {
            if (nodeID != RecordNode.RowName) {
                throw new System.ArgumentException(DBRecordResourceManager.GetString("InvalidToplogyId"));
            }

            return RecordNode.LoadStringData("CustomAttributes", LockId); 
        } catch (Exception e) {
            throw new LoadCustomAttributesDataException(DBRecordResourceManager.GetString("LoadRecordCustomAttributesDataError"), e);
        }
    }

    #endregion
  }

  internal class TopologyTableHelper : ITopologyTable {
    /// <summary>
    /// The table and lock id are set once at construction, and every Add and Remove passes this
    /// same lock id.
    /// </summary>
    ProjectRecordTable m_projectRecordTable;
    Guid m_lockId;

      //Ressource manager
      protected ResourceManager resourcemanager = null;

    public TopologyTableHelper(ProjectRecordTable projectRecordTable, Guid lockId) {
      m_projectRecordTable = projectRecordTable;
      m_lockId = lockId;
        resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
    }

    #region IFdtContainerToplogyDataDBTable Members
    /// <summary>
    /// The new row is wrapped with the one-argument constructor, so the returned helper receives no
    /// lock id from this table. An error from AddRow, already an AddRowException, is wrapped again
    /// in AddTopologyRowException.
    /// </summary>
    ITopologyRecord ITopologyTable.Add(string nodeID) {
        try
        {
            return new TopologyRecordHelper(m_projectRecordTable.AddRow(m_lockId, nodeID));
        }
        catch (Exception ex)
        {
            throw new AddTopologyRowException(resourcemanager.GetString("AddTopologyRowException"), ex);
        }
      
    }

    /// <summary>
    /// An unknown nodeID raises no error, because RemoveRow ignores names it cannot find.
    /// </summary>
    void ITopologyTable.Remove(string nodeID) {
        try
        {
            m_projectRecordTable.RemoveRow(m_lockId, nodeID);
        }
        catch (Exception ex)
        {
            throw new RemoveTopologyRowException(resourcemanager.GetString("RemoveTopologyRowException"), ex);
        }
    }

    /// <summary>
    /// Looks the row up by primary key. A missing row and any failure inside the lookup both end as
    /// KeyNotFoundException, because the catch replaces even the exception thrown inside the try.
    /// </summary>
    ITopologyRecord ITopologyTable.this[string nodeID] {
        get {
            try
            {
                DBRecordNode foundRow = (DBRecordNode)m_projectRecordTable.Rows.Find(nodeID);

                if (foundRow != null)
                {
                    return new TopologyRecordHelper(foundRow);
                }
                else
                    throw new System.Collections.Generic.KeyNotFoundException(resourcemanager.GetString("KeyNotFound"));
            }
            catch
            {
                throw new System.Collections.Generic.KeyNotFoundException(resourcemanager.GetString("KeyNotFound"));
            }
        }
    }

    /// <summary>
    /// An index outside the rows makes Rows[index] throw, and the catch turns that into
    /// ArgumentOutOfRangeException. As with the string indexer, the returned helper gets no lock id
    /// here.
    /// </summary>
    ITopologyRecord ITopologyTable.this[int index] { 
        get { 
            try
            {
                DBRecordNode foundRow = (DBRecordNode)m_projectRecordTable.Rows[index];
                if (foundRow != null)
                    return new TopologyRecordHelper(foundRow);
                else
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                throw new ArgumentOutOfRangeException();
            }

        }
 

    }

        /// <summary>
        /// Counts every row in the underlying table, without filtering.
        /// </summary>
        int ITopologyTable.Count()
        {
            return m_projectRecordTable.Rows.Count;
        }
    #endregion
  }
}
#endregion
