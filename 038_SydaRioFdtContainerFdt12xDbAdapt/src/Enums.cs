/*
 * Shared enums and delegate types for the adapter. RecordType tells a save which kind of record it
 * concerns; the topology helpers pass RecordType.Topology. SaveDelegate is the parameterless save
 * callback that ProjectRecordTable hands to every row it builds. DBRecordNodeRowChangeEventHandler
 * is the signature of that table's four typed row events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;



namespace SydaRio.FdtContainer.Fdt12xDbAdapter {


  /// <summary>
  /// Not visible to COM, unlike DTMType below. It is passed as a plain argument to the row save
  /// calls.
  /// </summary>
  [ComVisibleAttribute(false)]
  public enum RecordType {
    DTM,
    Topology,
    Project
  }

  [ComVisibleAttribute(false)]
  public delegate void SaveDelegate();

  /// <summary>
  /// Values are fixed explicitly from 0 to 4, so each number stays the same when the enum crosses
  /// as an int, for example to COM clients.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DTM", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
  [Guid("614C779E-44AE-4277-A921-F3B65A344CB3")]
  public enum DTMType : int {
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "communication", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    communication = 0,
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "gateway", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    gateway = 1,
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "block", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    block = 2,
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "module", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    module = 3,
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "device", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    device = 4
  }

  /// <summary>
  /// Receives the table as sender and a DBRecordNodeRowChangeEvent carrying the affected row and
  /// the change action.
  /// </summary>
  [ComVisibleAttribute(false)]
  public delegate void DBRecordNodeRowChangeEventHandler(object sender, DBRecordNodeRowChangeEvent e);
}
