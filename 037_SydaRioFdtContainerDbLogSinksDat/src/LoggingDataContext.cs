/*
 * Maps the log database's tables for LINQ to SQL over a connection supplied by the caller. Each
 * property returns the context's Table for one entity type. Inserts queued on any of these tables
 * therefore belong to the context's single change set and are written together by its
 * SubmitChanges. Queries composed on them run over that same connection.
 */
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    using System.Data;
    using System.Data.Linq;

    /// <summary>
    /// LINQ to SQL context of the log database; one table per log entry kind and the tables of
    /// their parameters, method infos and binary data segments.
    /// </summary>
    internal class LoggingDataContext : DataContext
    {
        /// <summary>
        /// The connection is passed through unchanged, and LINQ to SQL opens it on demand if it is
        /// closed. Because no MappingSource is given, table and column names come from mapping
        /// attributes on the entity types.
        /// </summary>
        public LoggingDataContext(IDbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// GetTable returns the same Table instance for a given type on each call within one
        /// context, so reading these properties repeatedly is cheap. Every insert queued through a
        /// property joins this context's one change set.
        /// </summary>
        public Table<LogEntryData> LogEntryDatas { get { return GetTable<LogEntryData>(); } }
        public Table<BeginMethodLogEntryData> BeginMethodLogEntryDatas { get { return GetTable<BeginMethodLogEntryData>(); } }
        public Table<EndMethodLogEntryData> EndMethodLogEntryDatas { get { return GetTable<EndMethodLogEntryData>(); } }
        public Table<BeginAsyncLogEntryData> BeginAsyncLogEntryDatas { get { return GetTable<BeginAsyncLogEntryData>(); } }
        public Table<EndAsyncLogEntryData> EndAsyncLogEntryDatas { get { return GetTable<EndAsyncLogEntryData>(); } }
        public Table<BeginPropertyGetLogEntryData> BeginPropertyGetLogEntryDatas { get { return GetTable<BeginPropertyGetLogEntryData>(); } }
        public Table<EndPropertyGetLogEntryData> EndPropertyGetLogEntryDatas { get { return GetTable<EndPropertyGetLogEntryData>(); } }
        public Table<BeginPropertySetLogEntryData> BeginPropertySetLogEntryDatas { get { return GetTable<BeginPropertySetLogEntryData>(); } }
        public Table<EndPropertySetLogEntryData> EndPropertySetLogEntryDatas { get { return GetTable<EndPropertySetLogEntryData>(); } }
        public Table<EventInvokedLogEntryData> EventInvokedLogEntryDatas { get { return GetTable<EventInvokedLogEntryData>(); } }
        public Table<EventForwardedLogEntryData> EventForwardedLogEntryDatas { get { return GetTable<EventForwardedLogEntryData>(); } }
        public Table<ExceptionLogEntryData> ExceptionLogEntryDatas { get { return GetTable<ExceptionLogEntryData>(); } }
        public Table<LoadDtmLogEntryData> LoadDtmLogEntryDatas { get { return GetTable<LoadDtmLogEntryData>(); } }
        public Table<LoadDtmUiLogEntryData> LoadDtmUiLogEntryDatas { get { return GetTable<LoadDtmUiLogEntryData>(); } }
        public Table<LoadDtmInformationLogEntryData> LoadDtmInformationLogEntryDatas { get { return GetTable<LoadDtmInformationLogEntryData>(); } }
        public Table<LoadStaticFunctionLogEntryData> LoadStaticFunctionLogEntryDatas { get { return GetTable<LoadStaticFunctionLogEntryData>(); } }
        /// <summary>
        /// Nothing in this class names a table or a relation between tables; adding a table means
        /// adding a mapped entity type and a property like these.
        /// </summary>
        public Table<MethodInfoData> MethodInfoDatas { get { return GetTable<MethodInfoData>(); } }
        public Table<ParameterData> ParameterDatas { get { return GetTable<ParameterData>(); } }
        public Table<BinaryData> BinaryDatas { get { return GetTable<BinaryData>(); } }
    }
}
