/*
 * Stores and queries audit events in a separate embedded Firebird database. Init builds the
 * connection string and, when the file is absent, creates the database and its single AUDIT_LOG
 * table; every other member opens a fresh connection from that string through Open, which throws
 * until Init has run. Writes go through Execute, one statement per connection; GetLog builds its
 * where clause from the filter members that are set and maps rows with Read, whose column
 * positions follow SelectSql.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using FirebirdSql.Data.FirebirdClient;

namespace DB.Dao
{
    /// <summary>
    /// Audit log kept in its own embedded Firebird database, apart from the main data. Init must
    /// run before any other member; it creates the database file and its table when missing.
    /// </summary>
    public class AuditDao : BaseDao, IAuditDao
    {
        /// <summary>
        /// Only a file name; the parameterless Init combines it with the application's base
        /// directory.
        /// </summary>
        private const string DefaultDatabaseFile = "audit.fdb";

        /// <summary>
        /// Read's ordinals 0 to 6 rely on this column order, so the two must change together.
        /// </summary>
        private const string SelectSql = @"select EVENT_TYPE, APP_SERVER_CODE, KIASUO_CODE, SERVER_TIME, CLIENT_TIME,
USER_NAME, EVENT_TEXT from AUDIT_LOG";

        /// <summary>
        /// Null until Init runs; Open checks it before every connection.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Uses audit.fdb in the application's base directory.
        /// </summary>
        public void Init()
        {
            Init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultDatabaseFile));
        }

        public void Init(string auditDatabasePath)
        {
            // The embedded server type opens the file in-process with no separate server; the UTF8
            // charset and dialect 3 apply to every connection made from this string.
            connectionString = new FbConnectionStringBuilder
                                   {
                                       ServerType = FbServerType.Embedded,
                                       Database = auditDatabasePath,
                                       UserID = "SYSDBA",
                                       Password = "masterkey",
                                       Charset = "UTF8",
                                       Dialect = 3
                                   }.ToString();
            // Only the file's presence is checked: an existing file is taken to already hold the
            // AUDIT_LOG table.
            if (File.Exists(auditDatabasePath))
                return;
            // Relies on the connection string set just above; the table is then created over a new
            // connection by Execute.
            FbConnection.CreateDatabase(connectionString);
            // Event type and both times are required; the other columns accept null.
            Execute(@"create table AUDIT_LOG (
EVENT_TYPE integer not null,
APP_SERVER_CODE varchar(50),
KIASUO_CODE varchar(50),
SERVER_TIME timestamp not null,
CLIENT_TIME timestamp not null,
USER_NAME varchar(100),
EVENT_TEXT blob sub_type text)", command => { });
        }

        public void Save(AuditEventType eventType, string appServerCode, string kiasuoCode, DateTime serverTime, DateTime clientTime, string userName, string text)
        {
            // Values go in as parameters, never into the SQL text.
            Execute(@"insert into AUDIT_LOG (EVENT_TYPE, APP_SERVER_CODE, KIASUO_CODE, SERVER_TIME, CLIENT_TIME, USER_NAME, EVENT_TEXT)
values (@eventType, @appServerCode, @kiasuoCode, @serverTime, @clientTime, @userName, @text)",
                    command =>
                        {
                            // The enum is stored as its integer value, which Read casts back.
                            command.Parameters.AddWithValue("eventType", (int)eventType);
                            // Null strings become DBNull.Value so the nullable columns receive SQL
                            // NULL.
                            command.Parameters.AddWithValue("appServerCode", (object)appServerCode ?? DBNull.Value);
                            command.Parameters.AddWithValue("kiasuoCode", (object)kiasuoCode ?? DBNull.Value);
                            command.Parameters.AddWithValue("serverTime", serverTime);
                            command.Parameters.AddWithValue("clientTime", clientTime);
                            command.Parameters.AddWithValue("userName", (object)userName ?? DBNull.Value);
                            command.Parameters.AddWithValue("text", (object)text ?? DBNull.Value);
                        });
        }

        /// <summary>
        /// The whole log, newest first.
        /// </summary>
        public IList<DtoAuditLog> GetLog()
        {
            return GetLog(new DtoAuditFilter());
        }

        /// <summary>
        /// Filter members left null are not applied; the dates bound the server time, both ends
        /// included.
        /// </summary>
        public IList<DtoAuditLog> GetLog(DtoAuditFilter auditFilter)
        {
            // Connection and command stay open until Read has copied every row into the list.
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                // Conditions are joined with "and": a filter with only BeginDate and UserName set
                // yields "where SERVER_TIME >= @beginDate and USER_NAME = @userName order by
                // SERVER_TIME desc".
                var conditions = new List<string>();
                AddCondition(command, conditions, "SERVER_TIME >= @beginDate", "beginDate", auditFilter.BeginDate);
                AddCondition(command, conditions, "SERVER_TIME <= @endDate", "endDate", auditFilter.EndDate);
                // Cast to int? so an unset event type stays null and a set one is compared as the
                // stored integer.
                AddCondition(command, conditions, "EVENT_TYPE = @eventType", "eventType", (int?)auditFilter.EventType);
                AddCondition(command, conditions, "USER_NAME = @userName", "userName", auditFilter.UserName);
                // With no condition set, no where clause is added at all.
                command.CommandText = SelectSql
                                      + (conditions.Count > 0 ? " where " + string.Join(" and ", conditions) : string.Empty)
                                      + " order by SERVER_TIME desc";
                return Read(command);
            }
        }

        /// <summary>
        /// Removes the records whose server time is before dateTime.
        /// </summary>
        public void Clear(DateTime dateTime)
        {
            // Strictly earlier: a record stamped exactly at dateTime is kept.
            Execute("delete from AUDIT_LOG where SERVER_TIME < @dateTime",
                    command => command.Parameters.AddWithValue("dateTime", dateTime));
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        private FbConnection Open()
        {
            if (connectionString == null)
                throw new InvalidOperationException("AuditDao: Init has not been called");
            var connection = new FbConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs one statement on its own connection; it commits at once.
        /// </summary>
        private void Execute(string sql, Action<FbCommand> setParameters)
        {
            // Connection and command are disposed after the statement, also when it throws.
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // The callback adds the parameters; Init passes an empty one for its parameterless
                // table creation.
                setParameters(command);
                command.ExecuteNonQuery();
            }
        }

        private static void AddCondition(FbCommand command, IList<string> conditions, string condition, string parameterName, object value)
        {
            // A null value skips both the condition and its parameter, so the two are always added
            // together or not at all.
            if (value == null)
                return;
            conditions.Add(condition);
            command.Parameters.AddWithValue(parameterName, value);
        }

        private static IList<DtoAuditLog> Read(FbCommand command)
        {
            var result = new List<DtoAuditLog>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new DtoAuditLog
                                   {
                                       EventType = (AuditEventType)reader.GetInt32(0),
                                       AppServerCode = reader.IsDBNull(1) ? null : reader.GetString(1),
                                       KiasuoCode = reader.IsDBNull(2) ? null : reader.GetString(2),
                                       ServerTime = reader.GetDateTime(3),
                                       ClientTime = reader.GetDateTime(4),
                                       UserName = reader.IsDBNull(5) ? null : reader.GetString(5),
                                       Text = reader.IsDBNull(6) ? null : reader.GetString(6)
                                   });
                }
            }
            return result;
        }
    }
}
