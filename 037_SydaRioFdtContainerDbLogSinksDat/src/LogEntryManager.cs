/*
 * Converts the container's log entry objects into LINQ to SQL rows in a SQL Server Compact
 * database, and rebuilds them from those rows. OpenConnection must run first: it creates the data
 * context and the saver that every Save method inserts through, and SubmitChangesIntoDatabase
 * later asks that saver to submit. Each Save method builds a common LogEntryData row and attaches
 * one type-specific child row. Parameter values and exceptions become byte streams stored as
 * ordered segments of at most 8000 bytes. In the parent row, a fresh GUID marks a value or
 * collection as present and Guid.Empty marks it as absent; RetrieveLogEntry reads these markers to
 * choose between null and rebuilding the value.
 */
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Linq;
    using System.Data.SqlServerCe;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;

    using Cynorix.ClrExtension.Common.Messages;
    using Cynorix.InteractionManagement.Configuration;
    using Cynorix.InteractionManagement.Logging.LogEntries;
    using Cynorix.InteractionManagement.Logging.ParameterInfos;

    using SydaRio.FdtContainer.DbLogSinks.Exceptions;

    /// <summary>
    /// Reads log entries from the database.
    /// </summary>
    internal class LogEntryManager : IDisposable
    {
        /// <summary>
        /// The sql ce connection.
        /// </summary>
        private SqlCeConnection _sqlCeConnection;

        /// <summary>
        /// The connection to the database.
        /// </summary>
        private LoggingDataContext _loggingDataContext;

        /// <summary>
        /// Th object used for inserting log enties into the database.
        /// </summary>
        private ILogEntrySaver _logEntrySaver;

        /// <summary>
        /// Opens the connection to the database given by <paramref name="connectionString"/>.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string of the database.
        /// </param>
        /// <returns>
        /// <c>true</c>, if the connection to the database could be established; else <c>false</c>.
        /// </returns>
        public bool OpenConnection(string connectionString)
        {
            // Each call replaces the connection and context fields without disposing earlier ones,
            // so call CloseConnection before opening another database.
            this._sqlCeConnection = new SqlCeConnection(connectionString);
            this._loggingDataContext = new LoggingDataContext(this._sqlCeConnection);
            try
            {
                // Creates the schema when the file has no database, so a new connection string
                // yields an empty database rather than a failure.
                if (!this._loggingDataContext.DatabaseExists())
                {
                    this._loggingDataContext.CreateDatabase();
                }
            }
            catch (SqlCeException e)
            {
                // Only SqlCeException is wrapped; any other exception from these calls passes
                // through unchanged and leaves _logEntrySaver unset.
                throw new OpenDatabaseException(
                    DbLogSinkResource.OpenDatabaseExceptionOpeningAssociatedDatabaseFailed,
                    e);
            }

            // The saver is created only after the database exists, so every Save method fails with
            // a null saver until OpenConnection has completed.
            this._logEntrySaver = new CachedLogEntrySaver(this._loggingDataContext);

            // Failure is reported only by exception, so a normal return is always true.
            return true;
        }

        /// <summary>
        /// Closes the connection to the current database.
        /// </summary>
        public void CloseConnection()
        {
            // The context is disposed before the connection it was built on, and the saver is
            // cleared with it because it holds that context. Pending inserts are not submitted
            // here.
            if (this._loggingDataContext != null)
            {
                this._loggingDataContext.Dispose();
                this._loggingDataContext = null;
                this._logEntrySaver = null;
            }

            // Both fields are set to null, so a second call, or Dispose after CloseConnection,
            // does nothing.
            if (this._sqlCeConnection != null)
            {
                this._sqlCeConnection.Dispose();
                this._sqlCeConnection = null;
            }
        }

        /// <summary>
        /// Retrieves the log entries from the database. In case of problems a exception is thrown.
        /// </summary>
        /// <returns>
        /// A collection of log entries from the current database.
        /// </returns>
        public List<LogEntry> RetrieveLogEntries()
        {
            // The connection is opened and closed explicitly around the read, so OpenConnection
            // must have run first, or _loggingDataContext is null.
            this._loggingDataContext.Connection.Open();
            try
            {
                // Both ToList calls sit inside the try, so every row and every child set that
                // RetrieveLogEntry touches is loaded while the connection is still open. A
                // deferred query returned from here would run only after the finally block had
                // closed it.
                return (from LogEntryData logEntryData in this._loggingDataContext.LogEntryDatas.ToList()
                        select RetrieveLogEntry(logEntryData)).ToList();
            }
            finally
            {
                // Closed in finally so that a failing conversion, for example in exception
                // deserialization, does not leave the connection open.
                this._loggingDataContext.Connection.Close();
            }
        }

        /// <summary>
        /// Submits the changes in the data context into the data base.
        /// </summary>
        public void SubmitChangesIntoDatabase()
        {
            // Inserts made by the Save methods reach the database only when this is called.
            this._logEntrySaver.SubmitChanges();
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveBeginMethodLogEntry(BeginMethodLogEntry logEntry)
        {
            // The same pattern repeats in every Save method: common fields first, then one child
            // row attached to its own property, then one Insert of the parent row.
            var logEntryData = GettLogEntryData(logEntry);

            var beginMethodLogEntryData = new BeginMethodLogEntryData { MethodName = logEntry.MethodName };

            // SaveParameterData fills the child's ParameterDatas and returns the marker. A null
            // Parameters collection is stored as Guid.Empty and read back as a null collection; an
            // empty one gets a fresh GUID and no rows, and is read back as an empty collection.
            beginMethodLogEntryData.Parameters = SaveParameterData(logEntry.Parameters, beginMethodLogEntryData.ParameterDatas);

            logEntryData.BeginMethodLogEntryData = beginMethodLogEntryData;
            // Inserting the parent row is enough: the child row and its parameter and segment rows
            // are attached through the entity sets filled above.
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEndMethodLogEntry(EndMethodLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var ednMethodLogEntryData = new EndMethodLogEntryData();

            // A null return value is stored as Guid.Empty with no parameter row, which
            // RetrieveLogEntry turns back into a null ReturnValue.
            if (logEntry.ReturnValue == null)
            {
                ednMethodLogEntryData.ReturnValue = Guid.Empty;
            }
            else
            {
                ednMethodLogEntryData.ReturnValue = Guid.NewGuid();
                var returnParameterData = GetParameter(logEntry.ReturnValue);
                ednMethodLogEntryData.ReturnParameterData = returnParameterData;
            }

            // Out parameters use the same marker rule, but call GetParameters directly rather than
            // SaveParameterData, so each out parameter keeps its position as its Index.
            if (logEntry.OutParameters == null)
            {
                ednMethodLogEntryData.OutParameters = Guid.Empty;
            }
            else
            {
                ednMethodLogEntryData.OutParameters = Guid.NewGuid();
                var outParameterDatas = GetParameters(logEntry.OutParameters);
                ednMethodLogEntryData.OutParameterDatas.AddRange(outParameterDatas);
            }

            logEntryData.EndMethodLogEntryData = ednMethodLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveBeginAsyncLogEntry(BeginAsyncLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // AsyncEntryId is stored on the child row because RetrieveLogEntry needs it to
            // construct the BeginAsyncLogEntry.
            var beginAsyncLogEntryData = new BeginAsyncLogEntryData { MethodName = logEntry.MethodName, AsyncEntryId = logEntry.AsyncEntryId };

            beginAsyncLogEntryData.Parameters = SaveParameterData(logEntry.Parameters, beginAsyncLogEntryData.ParameterDatas);
            // The async entry type is stored as sbyte, and RetrieveLogEntry casts it back to
            // AsyncLogEntryType.
            beginAsyncLogEntryData.AsyncType = (sbyte)logEntry.AsyncEntryType;

            logEntryData.BeginAsyncLogEntryData = beginAsyncLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEndAsyncLogEntry(EndAsyncLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);
            // ReturnValue is reassigned in both branches below, so the later branch decides which
            // marker is stored.
            var endAsyncLogEntryData = new EndAsyncLogEntryData { ReturnValue = Guid.NewGuid() };

            if (logEntry.ReturnValue == null)
            {
                endAsyncLogEntryData.ReturnValue = Guid.Empty;
            }
            else
            {
                endAsyncLogEntryData.ReturnValue = Guid.NewGuid();
                var parameterData = GetParameter(logEntry.ReturnValue);
                // The return value's parameter row goes in ParameterData, the property that
                // RetrieveLogEntry reads for EndAsync entries.
                endAsyncLogEntryData.ParameterData = parameterData;
            }

            endAsyncLogEntryData.AsyncType = (sbyte)logEntry.AsyncEntryType;
            logEntryData.EndAsyncLogEntryData = endAsyncLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveBeginPropertySetLogEntry(BeginSetLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // The Parameter marker is always a fresh GUID here, so RetrieveLogEntry always
            // rebuilds this value from ParameterData.
            var beginPropertySetLogEntryData =
                new BeginPropertySetLogEntryData { PropertyName = logEntry.PropertyName, Parameter = Guid.NewGuid() };

            // A parameter whose IsNull is true gets DataId Guid.Empty and no segments, and is read
            // back through ParameterInfoFactory.CreateNull rather than as null.
            var parameterData = GetParameter(logEntry.Parameter);
            beginPropertySetLogEntryData.ParameterData = parameterData;

            logEntryData.BeginPropertySetLogEntryData = beginPropertySetLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEndPropertySetLogEntry(EndSetLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // The child row carries no fields; it exists so that the parent row has the child that
            // matches its entry type.
            var endPropertySetLogEntryData = new EndPropertySetLogEntryData { };

            logEntryData.EndPropertySetLogEntryData = endPropertySetLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveBeginPropertyGetLogEntry(BeginGetLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // Only the property name is stored; the value read appears on the matching end entry.
            var beginPropertyGetLogEntryData = new BeginPropertyGetLogEntryData { PropertyName = logEntry.PropertyName };

            logEntryData.BeginPropertyGetLogEntryData = beginPropertyGetLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEndPropertyGetLogEntry(EndGetLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // As with the set case, the marker is always fresh, so a retrieved end-get entry never
            // has a null Parameter from this path; a value with IsNull true comes back through
            // CreateNull.
            var endPropertyGetLogEntryData = new EndPropertyGetLogEntryData { Parameter = Guid.NewGuid() };
            var parameterData = GetParameter(logEntry.Parameter);
            endPropertyGetLogEntryData.ParameterData = parameterData;

            logEntryData.EndPropertyGetLogEntryData = endPropertyGetLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEventInvokedLogEntry(EventInvokedLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var eventInvokedLogEntryData = new EventInvokedLogEntryData { EventName = logEntry.EventName };

            // Event arguments follow the same marker and Index rules as method parameters.
            eventInvokedLogEntryData.Parameters = SaveParameterData(logEntry.Parameters, eventInvokedLogEntryData.ParameterDatas);

            logEntryData.EventInvokedLogEntryData = eventInvokedLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveEventForwardedLogEntry(EventForwardedLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var eventForwardedLogEntryData = new EventForwardedLogEntryData();

            // The handler list always gets a fresh marker; RetrieveLogEntry does not check this
            // marker and reads the MethodInfoDatas rows directly.
            eventForwardedLogEntryData.EventHandlers = Guid.NewGuid();

            // Each handler string becomes one row whose Index is its position in the source
            // collection.
            var eventHandlers = GetMethodInfoDatas(logEntry.EventHandlers);

            eventForwardedLogEntryData.MethodInfoDatas.AddRange(eventHandlers);

            logEntryData.EventForwardedLogEntryData = eventForwardedLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveLoadDtmLogEntry(LoadDtmLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // The four load entry kinds store only assembly and class names, each in its own child
            // table; RetrieveLogEntry reads back the same two fields.
            var loadDtmLogEntryData = new LoadDtmLogEntryData { AssemblyName = logEntry.AssemblyName, ClassName = logEntry.ClassName };

            logEntryData.LoadDtmLogEntryData = loadDtmLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveLoadDtmUiLogEntry(LoadDtmUiLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var loadDtmUiLogEntryData = new LoadDtmUiLogEntryData { AssemblyName = logEntry.AssemblyName, ClassName = logEntry.ClassName };

            logEntryData.LoadDtmUiLogEntryData = loadDtmUiLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveLoadDtmInformationLogEntry(LoadDtmInformationLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var loadDtmInformationLogEntryData = new LoadDtmInformationLogEntryData { AssemblyName = logEntry.AssemblyName, ClassName = logEntry.ClassName };

            logEntryData.LoadDtmInformationLogEntryData = loadDtmInformationLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveLoadStaticFunctionLogEntry(LoadStaticFunctionLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            var loadStaticFunctionLogEntryData = new LoadStaticFunctionLogEntryData { AssemblyName = logEntry.AssemblyName, ClassName = logEntry.ClassName };

            logEntryData.LoadStaticFunctionLogEntryData = loadStaticFunctionLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }


        /// <summary>
        /// Saves the <paramref name="logEntry"/> to the database.
        /// </summary>
        /// <param name="logEntry">
        /// The log entry that shall be saved to the DB.
        /// </param>
        public void SaveExceptionLogEntry(ExceptionLogEntry logEntry)
        {
            var logEntryData = GettLogEntryData(logEntry);

            // The exception must not be null, since its runtime type name is read here. A null
            // InvokedMethod is stored as an empty string. RetrieveLogEntry reads neither
            // ExceptionType nor InvokedMethod back; it rebuilds only the exception itself.
            var exceptionLogEntryData = new ExceptionLogEntryData
                                            {
                                                ExceptionType = logEntry.Exception.GetType().FullName, 
                                                ExceptionDetail = Guid.NewGuid(),
                                                InvokedMethod = logEntry.InvokedMethod != null ? logEntry.InvokedMethod.ToString() : string.Empty
                                            };

            // The serialized exception is split into segments of at most 8000 bytes with Index
            // values 0, 1, 2 and so on, the same layout used for parameter values.
            var dataSegments = GetBinaryData(SerializeException(logEntry.Exception));
            exceptionLogEntryData.BinaryDatas.AddRange(dataSegments);

            logEntryData.ExceptionLogEntryData = exceptionLogEntryData;
            this._logEntrySaver.Insert(logEntryData);
        }

        /// <summary>
        /// Peforms application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose only closes the connection, so the same instance can be reopened later with
            // OpenConnection.
            this.CloseConnection();
        }

        /// <summary>
        /// Builds the matching LogEntry subclass from one row by switching on the stored entry
        /// type. Each case constructs the entry with the stored id, copies the common fields
        /// through SetGeneralInfoForLogEntry, and then reads that type's child row. An entry type
        /// that no case matches leaves logEntry null, and that null is added to the list
        /// RetrieveLogEntries returns.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling")]
        private static LogEntry RetrieveLogEntry(LogEntryData logEntryData)
        {
            LogEntry logEntry = null;
            // EntryType was stored as (int)logEntry.EntryType, so this cast restores the enum
            // value written by GettLogEntryData.
            var logEntryType = (LogEntryType)logEntryData.EntryType;
            uint entryId = logEntryData.EntryId;
            switch (logEntryType)
            {
                case LogEntryType.BeginMethod:
                    var beginMethodLogEntry = new BeginMethodLogEntry(entryId);

                    SetGeneralInfoForLogEntry(beginMethodLogEntry, logEntryData);

                    var beginMethodLogEntryData = logEntryData.BeginMethodLogEntryData;
                    beginMethodLogEntry.MethodName = beginMethodLogEntryData.MethodName;

                    // A stored Guid.Empty marker yields a null collection here rather than an
                    // empty one, which SetParameters receives unchanged.
                    var parameterBase = GetParameterBaseCollection(
                        beginMethodLogEntryData.Parameters,
                        beginMethodLogEntryData.ParameterDatas);

                    beginMethodLogEntry.SetParameters(parameterBase);

                    logEntry = beginMethodLogEntry;
                    break;

                case LogEntryType.EndMethod:
                    var endMethodLogEntry = new EndMethodLogEntry(entryId);

                    SetGeneralInfoForLogEntry(endMethodLogEntry, logEntryData);

                    var endMethodLogEntryData = logEntryData.EndMethodLogEntryData;
                    var outParameterBase = GetParameterBaseCollection(
                        endMethodLogEntryData.OutParameters,
                        endMethodLogEntryData.OutParameterDatas);
                    endMethodLogEntry.SetOutParameters(outParameterBase);
                    // The marker, not the presence of ReturnParameterData, decides between null
                    // and a rebuilt value.
                    endMethodLogEntry.ReturnValue = endMethodLogEntryData.ReturnValue == Guid.Empty
                                                        ? null
                                                        : CreateParameterBase(endMethodLogEntryData.ReturnParameterData);

                    logEntry = endMethodLogEntry;
                    break;

                case LogEntryType.BeginGetProperty:
                    var beginGetPropertyLogEntry = new BeginGetLogEntry(entryId);

                    SetGeneralInfoForLogEntry(beginGetPropertyLogEntry, logEntryData);

                    beginGetPropertyLogEntry.PropertyName = logEntryData.BeginPropertyGetLogEntryData.PropertyName;

                    logEntry = beginGetPropertyLogEntry;
                    break;

                case LogEntryType.EndGetProperty:
                    var endGetPropertyLogEntry = new EndGetLogEntry(entryId);

                    SetGeneralInfoForLogEntry(endGetPropertyLogEntry, logEntryData);

                    var endPropertyGetLogEntryData = logEntryData.EndPropertyGetLogEntryData;
                    // Entries saved by SaveEndPropertyGetLogEntry always carry a non-empty marker,
                    // so the null branch only applies to rows with an empty marker written some
                    // other way.
                    endGetPropertyLogEntry.Parameter = endPropertyGetLogEntryData.Parameter == Guid.Empty
                                                           ? null
                                                           : CreateParameterBase(
                                                               endPropertyGetLogEntryData.ParameterData);

                    logEntry = endGetPropertyLogEntry;
                    break;

                case LogEntryType.BeginSetProperty:
                    var beginSetPropertyLogEntry = new BeginSetLogEntry(entryId);

                    SetGeneralInfoForLogEntry(beginSetPropertyLogEntry, logEntryData);

                    var beginPropertySetLogEntryData = logEntryData.BeginPropertySetLogEntryData;
                    beginSetPropertyLogEntry.PropertyName = beginPropertySetLogEntryData.PropertyName;
                    beginSetPropertyLogEntry.Parameter = beginPropertySetLogEntryData.Parameter == Guid.Empty
                                                             ? null
                                                             : CreateParameterBase(
                                                                 beginPropertySetLogEntryData.ParameterData);

                    logEntry = beginSetPropertyLogEntry;
                    break;

                case LogEntryType.EndSetProperty:
                    var endSetPropertyLogEntry = new EndSetLogEntry(entryId);

                    SetGeneralInfoForLogEntry(endSetPropertyLogEntry, logEntryData);

                    logEntry = endSetPropertyLogEntry;
                    break;

                case LogEntryType.Exception:
                    var exceptionLogEntry = new ExceptionLogEntry(entryId);

                    SetGeneralInfoForLogEntry(exceptionLogEntry, logEntryData);

                    // The segments are concatenated before deserializing, because BinaryFormatter
                    // needs the whole stream written by SerializeException.
                    var data = CombinBinayDatas(logEntryData.ExceptionLogEntryData.BinaryDatas);
                    exceptionLogEntry.Exception = DeserializeException(data);

                    logEntry = exceptionLogEntry;
                    break;

                case LogEntryType.BeginAsync:
                    // The child row is read before construction because BeginAsyncLogEntry takes
                    // AsyncEntryId in its constructor.
                    var beginAsyncLogEntryData = logEntryData.BeginAsyncLogEntryData;
                    var beginAsyncLogEntry = new BeginAsyncLogEntry(entryId, beginAsyncLogEntryData.AsyncEntryId);

                    SetGeneralInfoForLogEntry(beginAsyncLogEntry, logEntryData);

                    beginAsyncLogEntry.MethodName = beginAsyncLogEntryData.MethodName;
                    beginAsyncLogEntry.AsyncEntryType = (AsyncLogEntryType)beginAsyncLogEntryData.AsyncType;

                    var _parameterBase = GetParameterBaseCollection(
                        beginAsyncLogEntryData.Parameters,
                        beginAsyncLogEntryData.ParameterDatas);

                    beginAsyncLogEntry.SetParameters(_parameterBase);

                    logEntry = beginAsyncLogEntry;
                    break;

                case LogEntryType.EndAsync:
                    var endAsyncLogEntry = new EndAsyncLogEntry(entryId);

                    SetGeneralInfoForLogEntry(endAsyncLogEntry, logEntryData);

                    var endAsyncLogEntryData = logEntryData.EndAsyncLogEntryData;

                    // EndAsync values are read from ParameterData, matching the property that
                    // SaveEndAsyncLogEntry fills.
                    endAsyncLogEntry.ReturnValue = endAsyncLogEntryData.ReturnValue == Guid.Empty
                                                       ? null
                                                       : CreateParameterBase(endAsyncLogEntryData.ParameterData);

                    endAsyncLogEntry.AsyncEntryType = (AsyncLogEntryType)endAsyncLogEntryData.AsyncType;

                    logEntry = endAsyncLogEntry;
                    break;

                case LogEntryType.LoadDtm:
                    var loadDtmLogEntry = new LoadDtmLogEntry(entryId);

                    SetGeneralInfoForLogEntry(loadDtmLogEntry, logEntryData);

                    loadDtmLogEntry.AssemblyName = logEntryData.LoadDtmLogEntryData.AssemblyName;
                    loadDtmLogEntry.ClassName = logEntryData.LoadDtmLogEntryData.ClassName;

                    logEntry = loadDtmLogEntry;
                    break;

                case LogEntryType.LoadDtmInformation:
                    var loadDtmInformationLogEntry = new LoadDtmInformationLogEntry(entryId);

                    SetGeneralInfoForLogEntry(loadDtmInformationLogEntry, logEntryData);

                    loadDtmInformationLogEntry.AssemblyName = logEntryData.LoadDtmInformationLogEntryData.AssemblyName;
                    loadDtmInformationLogEntry.ClassName = logEntryData.LoadDtmInformationLogEntryData.ClassName;

                    logEntry = loadDtmInformationLogEntry;
                    break;

                case LogEntryType.LoadStaticFunction:
                    var loadStaticFunctionLogEntry = new LoadStaticFunctionLogEntry(entryId);

                    SetGeneralInfoForLogEntry(loadStaticFunctionLogEntry, logEntryData);

                    loadStaticFunctionLogEntry.AssemblyName = logEntryData.LoadStaticFunctionLogEntryData.AssemblyName;
                    loadStaticFunctionLogEntry.ClassName = logEntryData.LoadStaticFunctionLogEntryData.ClassName;

                    logEntry = loadStaticFunctionLogEntry;
                    break;

                case LogEntryType.LoadDtmUi:
                    var loadDtmUiLogEntry = new LoadDtmUiLogEntry(entryId);

                    SetGeneralInfoForLogEntry(loadDtmUiLogEntry, logEntryData);

                    loadDtmUiLogEntry.AssemblyName = logEntryData.LoadDtmUiLogEntryData.AssemblyName;
                    loadDtmUiLogEntry.ClassName = logEntryData.LoadDtmUiLogEntryData.ClassName;

                    logEntry = loadDtmUiLogEntry;
                    break;

                case LogEntryType.EventInvoked:
                    var eventInvokedLogEntry = new EventInvokedLogEntry(entryId);

                    SetGeneralInfoForLogEntry(eventInvokedLogEntry, logEntryData);

                    var eventInvokedLogEntryData = logEntryData.EventInvokedLogEntryData;
                    eventInvokedLogEntry.EventName = eventInvokedLogEntryData.EventName;
                    var parameters = GetParameterBaseCollection(
                        eventInvokedLogEntryData.Parameters,
                        eventInvokedLogEntryData.ParameterDatas);
                    eventInvokedLogEntry.SetParameters(parameters);

                    logEntry = eventInvokedLogEntry;
                    break;

                case LogEntryType.EventForwarded:
                    var eventForwardedLogEntry = new EventForwardedLogEntry(entryId);

                    SetGeneralInfoForLogEntry(eventForwardedLogEntry, logEntryData);

                    var eventForwardedLogEntryData = logEntryData.EventForwardedLogEntryData;

                    // The handler strings are taken in the order the entity set yields them; their
                    // Index column is not used for ordering here.
                    var methodInfos = (from item in eventForwardedLogEntryData.MethodInfoDatas
                                       select item.Info).ToList().AsReadOnly();
                    eventForwardedLogEntry.SetEventHandlers(methodInfos);

                    logEntry = eventForwardedLogEntry;
                    break;
            }

            return logEntry;
        }

        /// <summary>
        /// Returns the marker for a parameter collection and adds its rows to parameterDatas as a
        /// side effect. A null collection adds nothing and returns Guid.Empty; any other
        /// collection, including an empty one, returns a new GUID.
        /// </summary>
        private static Guid SaveParameterData(
            ICollection<IParameterInfo> parameterInfos,
            EntitySet<ParameterData> parameterDatas)
        {
            if (parameterInfos == null)
            {
                return Guid.Empty;
            }

            var guid = Guid.NewGuid();
            var parameterBase = GetParameters(parameterInfos);

            parameterDatas.AddRange(parameterBase);

            return guid;
        }

        /// <summary>
        /// Reads the next segment from the stream's current position and returns the advanced
        /// index. The index and the stream position must stay equal, which the caller ensures by
        /// seeking to the start and letting each Read advance both by the same length.
        /// </summary>
        private static int GetBinaryDataSegment(Stream memStream, int indexInSourceArray, out byte[] newData)
        {
            // The length to save is the minimum of rest of the source stream or the maximum
            // segmenet length for the database.
            int length = (int)memStream.Length - indexInSourceArray;
            // At or past the end, no segment is produced and the index is returned unchanged, so a
            // loop on the returned index would stop.
            if (length <= 0)
            {
                newData = null;
                return indexInSourceArray;
            }

            // For example, a 20000-byte stream at index 16000 gives length 4000, while at index 0
            // it gives 8000.
            length = Math.Min(length, 8000);

            // Create a byte array representing one segment and save the array to the database.
            newData = new byte[length];
            memStream.Read(newData, 0, length);
            indexInSourceArray += length;
            return indexInSourceArray;
        }

        /// <summary>
        /// Copies the fields shared by every entry type into a new row; the Save methods then
        /// attach the child row for the specific type.
        /// </summary>
        private static LogEntryData GettLogEntryData(LogEntry logEntry)
        {
            var logEntryData = new LogEntryData
                                   {
                                       EntryId = logEntry.EntryId,
                                       EntryType = (int)logEntry.EntryType,
                                   };

            // The timestamp is stored as a UTC file time, and a missing timestamp is stored as 0.
            // On reading, SetGeneralInfoForLogEntry substitutes the current time only when the
            // column is null, so a stored 0 is converted as file time 0.
            logEntryData.Timestamp = logEntry.Timestamp.HasValue ? logEntry.Timestamp.Value.ToFileTimeUtc() : 0L;

            logEntryData.ProcessId = logEntry.ProcessId;
            logEntryData.AppDomainId = logEntry.ApplicationDomainId;

            logEntryData.ThreadId = logEntry.ThreadId;
            logEntryData.ThreadName = logEntry.ThreadName;

            logEntryData.InteractorId = logEntry.InteractorId;
            logEntryData.RootInteractorId = logEntry.RootInteractorId;

            // Level is stored as an int, and SetGeneralInfoForLogEntry casts it back to LogLevel.
            logEntryData.Level = (int)logEntry.Level;

            return logEntryData;
        }

        /// <summary>
        /// The result array is sized from Count, and each parameter receives its position in
        /// enumeration order as its Index, for example 0, 1 and 2 for three parameters.
        /// </summary>
        private static ParameterData[] GetParameters(ICollection<IParameterInfo> parameterInfos)
        {
            var result = new ParameterData[parameterInfos.Count];
            int index = 0;
            foreach (var iParameterInfo in parameterInfos)
            {
                var parameter = GetParameter(iParameterInfo, index);
                result[index++] = parameter;
            }

            return result;
        }

        /// <summary>
        /// Index defaults to 0 for single values such as return values and property values.
        /// </summary>
        private static ParameterData GetParameter(IParameterInfo parameterInfo, int index = 0)
        {
            var parameterData = new ParameterData
                                    {
                                        Index = index
                                    };
            // Null values get no segment rows, and Guid.Empty in DataId is what
            // CreateParameterBase checks to return ParameterInfoFactory.CreateNull.
            if (parameterInfo.IsNull)
            {
                parameterData.DataId = Guid.Empty;
            }
            else
            {
                parameterData.DataId = Guid.NewGuid();
                var dataSegments = GetBinaryData(parameterInfo);
                parameterData.BinaryDatas.AddRange(dataSegments);
            }

            return parameterData;
        }

        /// <summary>
        /// Serializes one parameter through its own WriteTo and cuts the bytes into segments of at
        /// most 8000 bytes, numbered from 0. A null parameter yields no segments.
        /// </summary>
        private static IEnumerable<BinaryData> GetBinaryData(IParameterInfo parameterInfo)
        {
            if (parameterInfo == null)
            {
                return new BinaryData[0];
            }

            var result = new List<BinaryData>();

            using (var memStream = new MemoryStream())
            {
                parameterInfo.WriteTo(memStream);

                var binSegmentIdx = 0;
                int streamIndex = 0;

                // WriteTo leaves the stream positioned at its end; without this seek, Read in
                // GetBinaryDataSegment would start at the end and fill the segments with no data.
                memStream.Seek(streamIndex, SeekOrigin.Begin);
                // For a stream of 20000 bytes the loop runs three times, producing segments of
                // 8000, 8000 and 4000 bytes with Index 0, 1 and 2.
                while (memStream.Length > streamIndex)
                {
                    byte[] binarySegment;
                    streamIndex = GetBinaryDataSegment(memStream, streamIndex, out binarySegment);

                    var data = new BinaryData
                                   {
                                       Index = binSegmentIdx,
                                       Data = binarySegment
                                   };
                    result.Add(data);
                    binSegmentIdx++;
                }
            }

            return result;
        }

        /// <summary>
        /// Does the same segmentation for a byte array, used for serialized exceptions. A null
        /// array yields no segments and an empty array yields none either.
        /// </summary>
        private static IEnumerable<BinaryData> GetBinaryData(byte[] data)
        {
            if (data == null)
            {
                return new BinaryData[0];
            }

            var result = new List<BinaryData>();

            int binSegmentIdx = 0;
            int streamIndex = 0;

            while (data.Length > streamIndex)
            {
                // For example, 8001 bytes gives a block of 8000 at offset 0 and then a block of 1
                // at offset 8000.
                var blockSize = Math.Min(data.Length - streamIndex, 8000);

                // Create a byte array representing one segment and save the array to the database.
                byte[] binarySegment = new byte[blockSize];
                Buffer.BlockCopy(data, streamIndex, binarySegment, 0, blockSize);

                var binaryData = new BinaryData
                                     {
                                         Index = binSegmentIdx,
                                         Data = binarySegment
                                     };
                result.Add(binaryData);

                streamIndex += blockSize;
                binSegmentIdx++;
            }

            return result;
        }

        /// <summary>
        /// Wraps each handler string in a row carrying its position as Index. The array is sized
        /// from Count, so the collection must not be null.
        /// </summary>
        private static IEnumerable<MethodInfoData> GetMethodInfoDatas(ICollection<string> methodInfos)
        {
            var result = new MethodInfoData[methodInfos.Count];
            int index = 0;
            foreach (var k in methodInfos)
            {
                var methodInfo = new MethodInfoData { Index = index, Info = k };
                result[index++] = methodInfo;
            }

            return result;
        }

        /// <summary>
        /// Does nothing if either argument is null. Otherwise it reverses the casts and conversions
        /// done by GettLogEntryData.
        /// </summary>
        private static void SetGeneralInfoForLogEntry(LogEntry logEntry, LogEntryData logEntryData)
        {
            if (logEntry != null && logEntryData != null)
            {
                logEntry.ApplicationDomainId = logEntryData.AppDomainId;
                logEntry.InteractorId = logEntryData.InteractorId;
                logEntry.Level = (LogLevel)logEntryData.Level;
                logEntry.ProcessId = logEntryData.ProcessId;
                logEntry.RootInteractorId = logEntryData.RootInteractorId;
                logEntry.ThreadId = logEntryData.ThreadId;
                logEntry.ThreadName = logEntryData.ThreadName;
                // Only a null column falls back to the current UTC time; any stored number,
                // including 0, is converted as a UTC file time.
                logEntry.Timestamp = logEntryData.Timestamp.HasValue
                                         ? DateTime.FromFileTimeUtc(logEntryData.Timestamp.GetValueOrDefault())
                                         : DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Rebuilds one parameter value from its segments. DataId Guid.Empty means the value was
        /// stored as a null parameter, and the factory's null parameter is returned rather than
        /// null.
        /// </summary>
        private static IParameterInfo CreateParameterBase(ParameterData parameterData)
        {
            if (parameterData.DataId == Guid.Empty)
            {
                return ParameterInfoFactory.CreateNull();
            }

            // The segments are concatenated before the factory reads the stream, since a value may
            // span several segments.
            using (var memStream = new MemoryStream(CombinBinayDatas(parameterData.BinaryDatas)))
            {
                memStream.Seek(0, SeekOrigin.Begin);
                try
                {
                    return ParameterInfoFactory.CreateParameterInfoFromStream(memStream);
                }
                catch (InvalidDataException)
                {
                    // Data the factory rejects as invalid becomes a null entry instead of failing
                    // the whole retrieval; other exceptions from the factory still propagate.
                    return null;
                }
            }
        }

        /// <summary>
        /// Appends each segment's bytes in the order the set enumerates them; the stored Index is
        /// not consulted here.
        /// </summary>
        private static byte[] CombinBinayDatas(IEnumerable<BinaryData> datas)
        {
            List<byte> allData = new List<byte>();
            foreach (var binaryData in datas)
            {
                allData.AddRange(binaryData.Data.ToArray());
            }

            return allData.ToArray();
        }

        /// <summary>
        /// Returns null for an empty marker, so a collection saved as null comes back as null.
        /// Otherwise each row is rebuilt through CreateParameterBase, in the order the rows are
        /// enumerated.
        /// </summary>
        private static ReadOnlyCollection<IParameterInfo> GetParameterBaseCollection(
            Guid parameterId,
            IEnumerable<ParameterData> parameterDatas)
        {
            if (parameterId != Guid.Empty)
            {
                // Items may be null where CreateParameterBase met invalid data.
                return (from parameterData in parameterDatas select CreateParameterBase(parameterData)).ToList().AsReadOnly();
            }

            return null;
        }

        /// <summary>
        /// Serializes the exception with BinaryFormatter. If serialization fails, an
        /// ApplicationException carrying the original type name and message is serialized in its
        /// place, so an entry is still stored. Any failure while serializing that replacement
        /// propagates to the caller.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "If the exception is not serializeable, we have to revert to a generic exception type.")]
        private static byte[] SerializeException(Exception exception)
        {
            try
            {
                using (var memStream = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(memStream, exception);
                    return memStream.ToArray();
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // The replacement keeps only type and message text; stack trace, inner exception
                // and any custom fields of the original are not included.
                var defaultException = new ApplicationException(string.Format(CultureInfo.InvariantCulture, "(Exception could not be deserialized) [{0}] - {1}", exception.GetType(), exception.Message));
                using (var memStream = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(memStream, defaultException);
                    return memStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Reverses SerializeException; the bytes come from CombinBinayDatas over the stored
        /// exception segments.
        /// </summary>
        private static Exception DeserializeException(byte[] data)
        {
            using (var memStream = new MemoryStream(data))
            {
                // Admits only exception types and the simple data they carry, as SerializeException writes them.
                var formatter = new BinaryFormatter { Binder = new ExceptionInfo.ExceptionBinder() };
                // The cast assumes the stream holds an exception, which is what SerializeException
                // writes in both of its paths.
                return (Exception)formatter.Deserialize(memStream);
            }
        }
    }
}
