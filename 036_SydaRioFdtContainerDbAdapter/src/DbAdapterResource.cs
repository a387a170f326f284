/*
 * Supplies the adapter's localized message texts by looking each one up by name in an embedded
 * resource table. A single static ResourceManager, created when the class is first used, serves
 * every property. Each getter passes the shared Culture, so setting Culture changes the language
 * of every message read after that. Each property's name matches the string literal it looks up,
 * so renaming a key in the .resx means changing both the literal and the property here.
 */
using System.Globalization;
using System.Resources;

namespace SydaRio.FdtContainer.DbAdapter
{
  /// <summary>
  /// The adapter's messages, read from DbAdapterResource.resx.
  /// </summary>
  internal static class DbAdapterResource
  {
    /// <summary>
    /// The base name must be the namespace-qualified name of the embedded resources in this
    /// assembly. If no resources match it, the getters throw MissingManifestResourceException
    /// instead of returning text.
    /// </summary>
    private static readonly ResourceManager ResourceManager = new ResourceManager("SydaRio.FdtContainer.DbAdapter.DbAdapterResource", typeof(DbAdapterResource).Assembly);

    /// <summary>
    /// Stays null unless a caller sets it. With null, GetString uses the current thread's UI
    /// culture and falls back to the neutral resources when no matching satellite assembly is
    /// found. Because the property is static, one setting applies to every thread.
    /// </summary>
    internal static CultureInfo Culture { get; set; }

    /// <summary>
    /// Each getter looks its text up again on every read instead of caching it, so a changed
    /// Culture takes effect at once. A key missing from the resources yields null, not an
    /// exception.
    /// </summary>
    internal static string AddDtmInstanceDataRecordExceptionDtmInstanceRecordExistsAlready { get { return ResourceManager.GetString("AddDtmInstanceDataRecordExceptionDtmInstanceRecordExistsAlready", Culture); } }
    internal static string AddDtmRecordExceptionDtmRecordWithGivenIdAlreadyExists { get { return ResourceManager.GetString("AddDtmRecordExceptionDtmRecordWithGivenIdAlreadyExists", Culture); } }
    internal static string AddTopologyRecordExceptionTopologyRecordWithGivenIdAlreadyExists { get { return ResourceManager.GetString("AddTopologyRecordExceptionTopologyRecordWithGivenIdAlreadyExists", Culture); } }
    internal static string CreateProjectRecordExceptionCannotLoadDatabaseFileFromAssembly { get { return ResourceManager.GetString("CreateProjectRecordExceptionCannotLoadDatabaseFileFromAssembly", Culture); } }
    internal static string CreateProjectRecordExceptionCreateNewProjectFileFailed { get { return ResourceManager.GetString("CreateProjectRecordExceptionCreateNewProjectFileFailed", Culture); } }
    internal static string CreateProjectRecordExceptionLoadedDataLengthDoesNotMatchActualValue { get { return ResourceManager.GetString("CreateProjectRecordExceptionLoadedDataLengthDoesNotMatchActualValue", Culture); } }
    /// <summary>
    /// Ten separate keys follow, one for each operation named in the key, so every message can
    /// state which write was refused. All of them are read in the same way.
    /// </summary>
    internal static string DataRecordNotLockedExceptionCouldNotAddDtmInstanceData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotAddDtmInstanceData", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotRemoveDtmInstanceData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotRemoveDtmInstanceData", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSaveDtmCatalog { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSaveDtmCatalog", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSaveProjectCustomAttributes { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSaveProjectCustomAttributes", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSaveProjectEngineeringData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSaveProjectEngineeringData", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSaveTopologyCustomAttributes { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSaveTopologyCustomAttributes", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSaveTopologyEngineeringData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSaveTopologyEngineeringData", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotSetDtmInstanceData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotSetDtmInstanceData", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotWriteCustomAttributes { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotWriteCustomAttributes", Culture); } }
    internal static string DataRecordNotLockedExceptionCouldNotWriteEngineeringData { get { return ResourceManager.GetString("DataRecordNotLockedExceptionCouldNotWriteEngineeringData", Culture); } }
    internal static string DbAdapterRecordReadExceptionErrorWhileLoadingIconFromCatalog { get { return ResourceManager.GetString("DbAdapterRecordReadExceptionErrorWhileLoadingIconFromCatalog", Culture); } }
    /// <summary>
    /// This key and ProjectAlreadyExists have no exception-type prefix, but they are fetched
    /// exactly like the others.
    /// </summary>
    internal static string EnsureSqlCeInstalled { get { return ResourceManager.GetString("EnsureSqlCeInstalled", Culture); } }
    internal static string IndexOutOfRangeExceptionIndexOfDtmInstanceDataRecord { get { return ResourceManager.GetString("IndexOutOfRangeExceptionIndexOfDtmInstanceDataRecord", Culture); } }
    internal static string IndexOutOfRangeExceptionIndexOfDtmRecordInDtmTable { get { return ResourceManager.GetString("IndexOutOfRangeExceptionIndexOfDtmRecordInDtmTable", Culture); } }
    internal static string IndexOutOfRangeExceptionTopologyRecordInTopologyTable { get { return ResourceManager.GetString("IndexOutOfRangeExceptionTopologyRecordInTopologyTable", Culture); } }
    internal static string InvalidOperationExceptionInvalidIconFileNamesStoredInCatalogDirectory { get { return ResourceManager.GetString("InvalidOperationExceptionInvalidIconFileNamesStoredInCatalogDirectory", Culture); } }
    internal static string ProjectAlreadyExists { get { return ResourceManager.GetString("ProjectAlreadyExists", Culture); } }
    internal static string RemoveDtmInstanceDataRecordExceptionDtmInstanceRecordDoesNotExist { get { return ResourceManager.GetString("RemoveDtmInstanceDataRecordExceptionDtmInstanceRecordDoesNotExist", Culture); } }
    internal static string RemoveDtmRecordExceptionCouldNotRemoveANotExistingRecord { get { return ResourceManager.GetString("RemoveDtmRecordExceptionCouldNotRemoveANotExistingRecord", Culture); } }
    internal static string RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved { get { return ResourceManager.GetString("RemoveLockedRecordExceptionLockedEntryCouldNotBeRemoved", Culture); } }
    /// <summary>
    /// The keys are kept in alphabetical order. A new message needs both a .resx entry and a
    /// property whose literal matches the key character for character; the compiler cannot check
    /// that literal.
    /// </summary>
    internal static string RemoveTopologyRecordExceptionCouldNotRemoveANotExistingRecord { get { return ResourceManager.GetString("RemoveTopologyRecordExceptionCouldNotRemoveANotExistingRecord", Culture); } }
  }
}
