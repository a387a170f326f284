/*
 * Declares the COM-visible contracts between the container and its record storage. IDBAdapter
 * hands out the DTM catalog record and opens or creates project records for a user. IDBRecord is
 * the shared base that adds locking, lock state and change events to each record.
 * IDTMCatalogRecord keeps its whole content as one string, while IDTMRecord stores three kinds of
 * data, each keyed by a dtmId argument. The fixed Guid attributes give each interface a stable COM
 * identity, so changing one changes what COM clients bind to.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks {

  /// <summary>
  /// Entry point of the storage: it returns the catalog record and creates or opens project records
  /// on behalf of the given user information.
  /// </summary>
  [Guid("8DD5C11E-EBE3-4679-9B70-B9F7722726A3")]
  public interface IDBAdapter {

    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    IDTMCatalogRecord GetDTMCatalogRecord();
    IProjectRecord CreateNewProjectRecord(string projectName, OEMFDTContainer.Runtime.UserInformation userInformation);
    /// <summary>
    /// Opens an existing project in the requested access mode. Besides the record, it fills the out
    /// array competitiveUser, which the caller reads after the call returns.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="3#", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    IProjectRecord GetProjectRecord(string projectName, OEMFDTContainer.Runtime.UserInformation userInformation, OEMFDTContainer.Runtime.DataAccessModeEnum dataAccessMode, out OEMFDTContainer.Runtime.UserInformation[] competitiveUser);
  }

  [Guid("85217943-4272-4bbb-9F2D-82448D9DA945")]
  public interface IDBRecord {
    /// <summary>
    /// Reports the outcome as a bool rather than an exception. Because lockedByUser is an out
    /// parameter, every implementation must assign it on each normal return.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="1#", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    bool Lock(OEMFDTContainer.Runtime.UserInformation userInformation, out OEMFDTContainer.Runtime.UserInformation lockedByUser);
    void Unlock();
    bool IsLocked {
      get;
    }
    /// <summary>
    /// Exposes the record's DBRecordEvents instance, whose Locked, Unlocked and DataChanged events
    /// subscribers attach to.
    /// </summary>
    DBRecordEvents Events {
      get;
    }
    /// <summary>
    /// Takes the same changedData and changeInfo strings that DBRecordEvents.OnDataChanged passes
    /// to DataChanged handlers. The sender and user information are left for the implementation to
    /// supply.
    /// </summary>
    void TriggerDataChangedEvent(string changedData, string changeInfo);
  }

  /// <summary>
  /// A catalog record whose whole content is loaded and saved as a single string. It also inherits
  /// IDisposable, so whoever obtains one should dispose it when done.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
  [Guid("916CD69C-1392-405b-969C-83B152EB0896")]
  public interface IDTMCatalogRecord : IDBRecord, IDisposable {
    string Load();
    void Save(string content);
  }

  /// <summary>
  /// A record for one DTM, identified by DTMID. Each save and load takes a dtmId. Engineering data
  /// and DTM data travel as byte arrays, and custom attributes travel as a string.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
  [Guid("F534E7B2-0292-4df7-86B3-A451D117FA5A")]
  public interface IDTMRecord : IDBRecord {
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTMID", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    string DTMID {
      get;
    }

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    void SaveEngineeringData(String dtmId, byte[] engineeringData);
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    byte[] LoadEngineeringData(string dtmId);

    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    void SaveDTMData(string dtmId, byte[] configurationData);
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    byte[] LoadDTMData(string dtmId);

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    void SaveCustomAttributes(string dtmId, string customAttributesData);
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtm", Justification = "Suppression is OK here, dtm is no Hungarian notation.")]
    string LoadCustomAttributes(string dtmId);
  }
}
