namespace SydaRio.FdtContainer.DbAdapter.Database
{
  ///<summary>
  /// Constants for database tables and columns.
  ///</summary>
  internal static class DatabaseConstants
  {
    /// <summary>
    /// for SqlCe, ntext has a maximum size of 4000
    /// </summary>
    public const int XmlDataColumnMaxLength = 4000;

    /// <summary>
    /// Largest byte count stored in one binary chunk row; longer values are split over several
    /// rows.
    /// </summary>
    public const int BinaryDataColumnMaxLength = 8000;

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class XmlDataTable
    {
      /// <summary>
      /// Table names must match the existing file's schema, since the mapping classes refer to
      /// them.
      /// </summary>
      public const string Name = "XmlData";
    }

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class BinaryDataTable
    {
      public const string Name = "BinaryData";
    }

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class DTMInstanceDataTable
    {
      public const string Name = "DTMInstanceDataTable";
    }

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class ProjectTable
    {
      public const string Name = "ProjectTable";
    }

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class DTMTable
    {
      public const string Name = "DTMTable";
    }

    /// <summary>
    /// Sql Table names
    /// </summary>
    public static class TopologyTable
    {
      public const string Name = "TopologyTable";
    }
  }
}
