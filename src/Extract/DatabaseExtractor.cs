/*
 * Builds a standalone Firebird database file holding the data of one application server group,
 * taken from the main database. The template database's schema is backed up without data and
 * restored into the target file. Export scripts then run inside a main-database transaction, and
 * their tables are copied row by row into the new file while its foreign keys are dropped and its
 * triggers are off. A fresh key pair is split between the two databases: the public half goes to
 * the main database and the private half to the new file. Update records can optionally be written
 * on both sides to link the two databases as a migration cycle. Subclasses supply the main
 * database's command type and SQL dialect pieces.
 */
namespace DB.Extract
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Common.Logging;
    using Contracts;
    using Contracts.DTO;
    using Contracts.Exceptions;
    using Contracts.Utils;
    using DB.Dao.Interfaces;
    using DB.Database;
    using DB.Database.Firebird;
    using Dao;
    using FirebirdSql.Data.FirebirdClient;
    using FirebirdSql.Data.Services;
    using NHibernate;
    using Objects;
    using Services.Interfaces;
    using Spring.Data.Common;

    /// <summary>
    /// TMainCommand is the main database provider's command type; CopyTable creates one to read
    /// source rows. The Database property must be assigned before extracting, because its setter
    /// creates extractLogic and supplies the table prefix.
    /// </summary>
    public abstract class DatabaseExtractor<TMainCommand> : IDatabaseExtractor
        where TMainCommand : IDbCommand, new()
    {
        /// <summary>
        /// The logger is keyed on the open generic type, so every closed subclass writes to the
        /// same logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DatabaseExtractor<>));

        public abstract void PrepareDbBackupAsync(TaskAsyncResult result);
        public abstract byte[] ReadInfo(string infoGuid, int size);
        public abstract DbBackupInfo PrepareDbFromBackup();
        public abstract void MakeDbFromBackup(DbBackupInfo dbBackupInfo);

        /// <summary>
        /// Passing a null result makes ExtractToFileAsync use an EmptyTaskAsyncResult. With that
        /// result the finished file stays on disk instead of being loaded into memory and deleted.
        /// </summary>
        public void ExtractToFile(long appServerId, FileInfo file, bool createMigrationCycle)
        {
            ExtractToFileAsync(appServerId, file, null, createMigrationCycle);
        }

        /// <summary>
        /// Runs entirely on the caller's thread. When a real result is passed, the file's bytes end
        /// up in result.FinalResult and the file is removed. Throws KiasuoException for a server
        /// that belongs to a group but is not its master.
        /// </summary>
        public void ExtractToFileAsync(long appServerId, FileInfo file, TaskAsyncResult result, bool createMigrationCycle)
        {
            IEnumerable<long> appServersId;
            // The DAO context is closed again before any raw connection is opened.
            using (ApplicationServerDao.InitializeDbContext())
            {
                var appServer = ApplicationServerDao.Get(appServerId);
                // An ungrouped server or a group master passes. Its whole group's ids are then
                // collected and handed to the export scripts.
                if (!string.IsNullOrEmpty(appServer.GroupCode) && !appServer.IsGroupMaster)
                    throw new KiasuoException("Попытка выгрузить часть группы ОУ");
                appServersId = ApplicationServerDao.GetGroup(appServerId).Select(t => t.Id);
            }

            // The null object lets every later Progress call skip null checks. Its type is checked
            // again before the file is read back.
            result = result ?? new EmptyTaskAsyncResult() {Progress = new EmptyProgress()};
            result.Progress.Start();

            // создание структуры базы данных - file.FullName

            var connectionString = string.Format(ConnectionTemplate, file.FullName);
            // The temporary file receives the schema-only backup and is deleted right after the
            // restore into the target file.
            var backupFile = new FbBackupFile(Path.GetTempFileName(), 65535);
            result.Progress.Label("Создание схемы новой базы");

            // Backs up only the metadata of the template database, so the restored file has every
            // table with no rows.
            var backup = new FbBackup()
                             {
                                 ConnectionString = GetConnectionStringToFbDatabaseExample(),
                                 Options =
                                     FbBackupFlags.MetaDataOnly | FbBackupFlags.NonTransportable,
                                 Verbose = true,
                             };

            // The handler does nothing, so the verbose service output is discarded.
            backup.ServiceOutput += backup_ServiceOutput;
            backup.BackupFiles.Add(backupFile);
            backup.Execute();

            SecurityKey dbOwnerSecurityKey;
            // Makes sure the database owner key has a valid public key, generating and saving one
            // if needed, before any export starts.
            using (SecurityKeyDao.InitializeDbContext())
            {
                dbOwnerSecurityKey = SecurityKeyDao.GetDbOwnerSecurityKey();
                if (!dbOwnerSecurityKey.HasValidPublicKey)
                {
                    CryptoService.GenerateKey(dbOwnerSecurityKey);
                    SecurityKeyDao.Save(dbOwnerSecurityKey);
                }
            }

            result.Progress.Label("Выбор данных для выгрузки");
            using (var mainDbConnection = DbProvider.CreateConnection())
            {
                mainDbConnection.Open();

                // A new key pair is generated on every extraction. Its public half is stored in
                // the main database below, and its private half is written only into the new file.
                var extSecurityKey = new SecurityKey();
                CryptoService.GenerateKey(extSecurityKey);

                PrepareTransactionAndCommand(
                    mainDbConnection,
                    (mainDbTran, mainDbComm) =>
                    {
                        // Upsert by server id: insert a new row with the next sequence value when
                        // none exists, otherwise replace the public key. Both texts use the same
                        // parameter names pub and app with the dialect's prefix, so the two
                        // AddParameter calls serve either branch.
                        mainDbComm.CommandText =
                            string.Format("select count(*) from security_key where application_server_id = {0}",
                                          appServerId);
                        var count = GetLong(mainDbComm.ExecuteScalar());
                        if (count == 0)
                            mainDbComm.CommandText =
                                string.Format(
                                    "insert into security_key (ID, PUBLIC_KEY, PRIVATE_KEY, APPLICATION_SERVER_ID) values ({0}, {1}pub, null, {1}app)",
                                    database.GetNextSequenceExpression("hibernate_sequence"), database.ParameterPrefix);
                        else
                            mainDbComm.CommandText =
                                string.Format(
                                    "update security_key set public_key = {0}pub where application_server_id = {0}app",
                                    database.ParameterPrefix);

                        AddParameter(mainDbComm, "pub", extSecurityKey.PublicKey);
                        AddParameter(mainDbComm, "app", appServerId);

                        mainDbComm.ExecuteNonQuery();
                        // Committed on its own, so the public key stays in the main database even
                        // if the export below fails.
                        mainDbTran.Commit();
                    });

                // A single main-database transaction covers the export scripts, the admin user
                // creation and all reads by CopyTable. Because CopyTable reads through mainDbTran,
                // it sees the rows those steps wrote in this same uncommitted transaction.
                PrepareTransactionAndCommand(mainDbConnection,
                                             (mainDbTran, mainDbComm) =>
                                             {
                                                 foreach (var script in extractLogic.ScriptExp(appServersId))
                                                 {
                                                     try
                                                     {
                                                         result.Progress.Label("%exp");
                                                         // Newlines, tabs and semicolons become spaces, so
                                                         // each script runs as one statement text. For
                                                         // example, "delete from T;\n" is sent as "delete
                                                         // from T  ".
                                                         var tmpScript = script.Replace("\n", " ").Replace("\t", " ").Replace(';', ' ');
                                                         log.Info(tmpScript);
                                                         mainDbComm.CommandText = tmpScript;
                                                         mainDbComm.ExecuteNonQuery();
                                                     }
                                                     catch (Exception ex)
                                                     {
                                                         // The failing script's text becomes the exception
                                                         // message, so the statement that failed can be
                                                         // identified.
                                                         throw new Exception(script, ex);
                                                     }
                                                 }
                                                 CreateUsersAndRoles(mainDbComm, appServerId);

                                                 {
                                                     // Replace lets the restore overwrite a file that
                                                     // already exists at the target path.
                                                     var restore = new FbRestore();
                                                     restore.Options |= FbRestoreFlags.Replace;
                                                     restore.ConnectionString = connectionString;
                                                     restore.Verbose = true;
                                                     restore.ServiceOutput += backup_ServiceOutput;
                                                     restore.BackupFiles.Add(new FbBackupFile(backupFile.BackupFile, 0));
                                                     restore.Execute();

                                                     File.Delete(backupFile.BackupFile);

                                                     // A direct, unpooled connection to the freshly
                                                     // restored file, built from ConnectionTemplate.
                                                     using (var newDbConnection = new FbConnection(connectionString))
                                                     {
                                                         newDbConnection.Open();

                                                         IList<IForeignKey> foreignKeys;
                                                         // Foreign keys are dropped in a separate committed
                                                         // transaction so tables can be filled in any order.
                                                         // The returned list keeps their create statements
                                                         // for the later re-creation.
                                                         using (var trans = newDbConnection.BeginTransaction())
                                                         {
                                                             foreignKeys = DisableForeignKeys(trans);
                                                             trans.Commit();
                                                         }

                                                         PrepareTransactionAndCommand(newDbConnection,
                                                                                      (newDbTran, newDbComm) =>
                                                                                      {
                                                                                          // Triggers of the new schema are switched off for
                                                                                          // the copy and switched back on before this
                                                                                          // transaction commits.
                                                                                          EnableTriggers(newDbComm, false);

                                                                                          result.Progress.Label("Выгрузка справочников");
                                                                                          // Static tables have the same name in both
                                                                                          // databases.
                                                                                          foreach (var tableName in ExtractLogic.StaticTableNames)
                                                                                          {
                                                                                              result.Progress.Label("%stat");
                                                                                              CopyTable(mainDbTran, tableName, (FbTransaction)newDbTran,
                                                                                                        tableName);
                                                                                          }

                                                                                          // The prefix is read from the concrete ExtractLogic.
                                                                                          // Dynamic tables are read from their export-table
                                                                                          // names in the main database and written under their
                                                                                          // plain names.
                                                                                          var prefix = ((ExtractLogic)extractLogic).Prefix;

                                                                                          result.Progress.Label("Выгрузка данных");
                                                                                          foreach (var tableName in ExtractLogic.DynamicTableNames)
                                                                                          {
                                                                                              result.Progress.Label("%dyn");
                                                                                              CopyTable(mainDbTran, ExtractLogic.ExportTableName(prefix, tableName),
                                                                                                        (FbTransaction)newDbTran, tableName);
                                                                                          }

                                                                                          // The generator and the actor default are set only
                                                                                          // after the data is copied, because SetGenerator
                                                                                          // reads the copied APPLICATION_SERVER row.
                                                                                          SetGenerator(newDbComm, appServerId);
                                                                                          ChangeActorId(newDbComm, appServerId);

                                                                                          // This clears the flag in the new file's copy of the
                                                                                          // server row; the main database's row is cleared
                                                                                          // further down through the DAO.
                                                                                          newDbComm.CommandText = string.Format("update APPLICATION_SERVER set NEED_EXTRACT=0 where ID={0}", appServerId);
                                                                                          newDbComm.ExecuteNonQuery(); 

                                                                                          WritePrivateSecurityKey(newDbComm, appServerId, extSecurityKey);

                                                                                          EnableTriggers(newDbComm, true);
                                                                                          // One commit covers all copied data, the generator,
                                                                                          // the actor default and the private key.
                                                                                          newDbTran.Commit();
                                                                                      });

                                                         // Foreign keys are re-created from their stored
                                                         // statements only after the data has been committed.
                                                         using (var trans = newDbConnection.BeginTransaction())
                                                         {
                                                             EnableForeignKeys(trans, foreignKeys);
                                                             trans.Commit();
                                                         }
                                                     }
                                                 }
                                             });
            }

            // Both connections are opened again here, because the earlier ones were closed when
            // the copy finished.
            if (createMigrationCycle)
            {
                result.Progress.Label("Генерация цикла миграции");
                using (var mainDbConnection1 = DbProvider.CreateConnection())
                {
                    mainDbConnection1.Open();
                    PrepareTransactionAndCommand(mainDbConnection1,
                                                 (mainDbTran, mainDbComm) =>
                                                 {
                                                     // The new file's transaction commits first, and the
                                                     // main transaction commits afterwards.
                                                     using (var newDbConnection = new FbConnection(connectionString))
                                                     {
                                                         newDbConnection.Open();
                                                         PrepareTransactionAndCommand(newDbConnection,
                                                                                      (newDbTran, newDbComm) =>
                                                                                      {
                                                                                          GenerateMigrationCycle(mainDbComm, newDbComm, appServerId);
                                                                                          newDbTran.Commit();
                                                                                      });
                                                     }
                                                     mainDbTran.Commit();
                                                 });
                }
            }

            // Only a caller-supplied result receives the file contents. The file is read into
            // memory and then deleted.
            if (!(result is EmptyTaskAsyncResult))
            {
                result.Progress.Label("Формирование новой базы");
                var fs = file.OpenRead();
                result.FinalResult = new byte[fs.Length];
                fs.Read((byte[])result.FinalResult, 0, (int)fs.Length);
                fs.Close();
                file.Delete();
            }

            // Clears NeedExtract in the main database, and saves only when the flag was actually
            // set.
            using (ApplicationServerDao.InitializeDbContext())
            {
                var apServer = ApplicationServerDao.Get(appServerId);
                if (apServer.NeedExtract)
                {
                    apServer.NeedExtract = false;
                    ApplicationServerDao.Save(apServer);
                }
            }

            result.Progress.Finish();
        }

        /// <summary>
        /// Connection string of the template database whose schema is copied into every new file.
        /// </summary>
        protected abstract string GetConnectionStringToFbDatabaseExample();

        /// <summary>
        /// Not pooled, so that no connection holds the new file when it is read and deleted.
        /// </summary>
        public const string ConnectionTemplate =
            "ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;Pooling=false;";

        /// <summary>
        /// Opens a transaction, binds a new text command to it and hands both to the callback. The
        /// helper never commits; each callback commits itself when its work should persist.
        /// </summary>
        private static void PrepareTransactionAndCommand(IDbConnection conn, Action<IDbTransaction, IDbCommand> func)
        {
            using (var trans = conn.BeginTransaction())
            {
                using (var comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.Text;
                    comm.Transaction = trans;
                    func.Invoke(trans, comm);
                }
            }
        }

        /// <summary>
        /// Returns a main-database SQL expression that yields the next id. It is embedded directly
        /// in the VALUES lists of the inserts for users, user roles and migration records.
        /// </summary>
        protected abstract string GetGenIdSqlString();

        /// <summary>
        /// Reads the new file's foreign keys and drops them in the given transaction. It returns
        /// the same list so EnableForeignKeys can run their create statements later.
        /// </summary>
        private static IList<IForeignKey> DisableForeignKeys(IDbTransaction transaction)
        {
            KAssert.IsNotNull(transaction);

            var foreignKeys = FirebirdDatabase.GetForeignKeys(transaction);

            SetForeignKeyStates(foreignKeys, false, transaction);
            return foreignKeys;
        }

        private static void EnableForeignKeys(IDbTransaction transaction, IList<IForeignKey> foreignKeys)
        {
            KAssert.IsNotNull(transaction);
            KAssert.IsNotNull(foreignKeys);

            SetForeignKeyStates(foreignKeys, true, transaction);
        }

        /// <summary>
        /// A state of true runs each key's CreateStatement and false runs its DropStatement, one
        /// command per key, all in the given transaction. An empty list does nothing.
        /// </summary>
        private static void SetForeignKeyStates(IList<IForeignKey> keys, bool state, IDbTransaction transaction)
        {
            foreach (var k in keys)
                using (var command = transaction.Connection.CreateCommand())
                {
                    command.CommandText = state ? k.CreateStatement : k.DropStatement;
                    log.Debug(command.CommandText);
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Called here only on the new file's command: with false before the copy and true after
        /// it.
        /// </summary>
        protected abstract void EnableTriggers(IDbCommand command, bool enable);

        private IExtractLogic extractLogic;
        private IDatabase database;

        /// <summary>
        /// Injected dependencies with public setters; only this class and its subclasses can read
        /// them.
        /// </summary>
        public IDbProvider DbProvider { protected get; set; }
        public ICryptoService CryptoService { protected get; set; }
        public ISecurityKeyDao SecurityKeyDao { protected get; set; }
        public IApplicationServerDao ApplicationServerDao { protected get; set; }

        /// <summary>
        /// Write-only. Assigning it also replaces extractLogic with a new instance that uses this
        /// database's prefix.
        /// </summary>
        public IDatabase Database
        {
            set
            {
                database = value;
                extractLogic = new ExtractLogic {Prefix = database.Prefix};
            }
        }

        /// <summary>
        /// Turns a table name into the prefixed name of the same table.
        /// </summary>
        private string Exp(string table)
        {
            return database.Prefix + table;
        }

        /// <summary>
        /// If the prefixed users table has no admin user for the server, the method inserts one. It
        /// then reads that user's id, finds the default admin role by name and inserts the
        /// user-to-role link. All of this runs on the main export transaction, before the copy.
        /// </summary>
        private void CreateUsersAndRoles(IDbCommand mainDbComm, long appServerId)
        {
            mainDbComm.CommandText = string.Format("select count(u.Id) from {0} u where u.user_name='{1}' and u.application_server_id={2}", Exp("USERS"), DtoUser.AdminRoleName, appServerId);

            // The count is parsed from the scalar's text form.
            var c = int.Parse(mainDbComm.ExecuteScalar().ToString());

            if (c == 0)
            {
                mainDbComm.CommandText = string.Format(@"insert into {0} (id, user_name, description, psw, application_server_id, version)
                    values ({1}, '{2}', '{3}', 'd41d8cd98f00b204e9800998ecf8427e', {4}, 0)", Exp("USERS"), GetGenIdSqlString(),
                                                       DtoUser.AdminRoleName, DtoUser.AdminDescription, appServerId);

                mainDbComm.ExecuteNonQuery();

                mainDbComm.CommandText =
                    string.Format("select u.id from {0} u where u.user_name='{1}' and u.application_server_id={2}", Exp("USERS"),
                                  DtoUser.AdminRoleName, appServerId);

                mainDbComm.ExecuteNonQuery();

                var userId = long.Parse(mainDbComm.ExecuteScalar().ToString());

                // The role is matched by name and is_default = 1, with no server filter.
                // ExecuteScalar returns the first column of the first row.
                mainDbComm.CommandText = string.Format("select r.id from {0} r where r.role_name='{1}' and r.is_default=1", Exp("ROLES"),
                                                       DtoUser.AdminRoleName);


                mainDbComm.ExecuteNonQuery();

                var roleId = long.Parse(mainDbComm.ExecuteScalar().ToString());

                mainDbComm.CommandText = string.Format("insert into {0} (id, user_id, role_id) values ({1}, {2}, {3})", Exp("USER_TO_ROLE"),
                                                       GetGenIdSqlString(), userId, roleId);

                mainDbComm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Must return a complete SQL date literal for the main database, because the migration
        /// inserts place its result unquoted.
        /// </summary>
        protected abstract string GetDateString(DateTime date);

        /// <summary>
        /// Receives service output lines from both the backup and the restore, and discards them.
        /// </summary>
        private static void backup_ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
        }


        /// <summary>
        /// In the new file, MIGRATION_RECORD rows inserted without an ACTOR_ID get this server's
        /// id.
        /// </summary>
        private static void ChangeActorId(IDbCommand newDbComm, long appServerId)
        {
            newDbComm.CommandText = string.Format("alter table MIGRATION_RECORD alter ACTOR_ID  set DEFAULT {0}", appServerId);
            newDbComm.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads current_id from the copied server row and moves the generator there. For example,
        /// a current_id of 5000 makes the next GEN_ID(HIBERNATE_SEQUENCE, 1) return 5001.
        /// </summary>
        protected virtual void SetGenerator(IDbCommand newDbComm, long appServerId)
        {
            newDbComm.CommandText = string.Format("select a.current_id from application_server a where a.id = {0}", appServerId);
            var genValue = newDbComm.ExecuteScalar();
            newDbComm.CommandText = string.Format("SET GENERATOR HIBERNATE_SEQUENCE TO {0}", genValue);
            newDbComm.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes matching update records on both sides so that each database sees the other's
        /// first exchange. The new file gets generation 1, confirmed, under oldDbCreateGuid, and
        /// generation 2, received, under newDbCreateGuid. The main database gets the mirror
        /// records, and its generation 2 replies to oldDbCreateGuid. The date offsets of 0, +1, +2
        /// and +3 minutes put the four events in order.
        /// </summary>
        private void GenerateMigrationCycle(IDbCommand mainDbComm, IDbCommand newDbComm, long newDbAppServId)
        {
            mainDbComm.CommandText = string.Format("select a.APPLICATION_SERVER_ID from Application_Server a where a.id = {0}",
                                     newDbAppServId);

            // The parent server id is read from the new server's own row in the main database.
            var oldDbAppServId = GetLong(mainDbComm.ExecuteScalar());

            string oldDbCreateGuid, newDbCreateGuid;
            oldDbCreateGuid = Guid.NewGuid().ToString();
            newDbCreateGuid = Guid.NewGuid().ToString();

            // Here the date is formatted by string.Format and quoted, not passed through
            // GetDateString. ID and LAST_SEQUENCE_NUMBER each call GEN_ID separately, so each one
            // takes its own generator step.
            newDbComm.CommandText =
                string.Format(
                    "insert into GENERATED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,CONFIRMED,GENERATION_DATE,GENERATED_BY_ID,APPLICATION_SERVER_ID) values (GEN_ID(HIBERNATE_SEQUENCE, 1),'{3}',GEN_ID(HIBERNATE_SEQUENCE, 1),1,1,'{0}',{1}, {2}) ",
                    DateTime.Now, newDbAppServId, oldDbAppServId, oldDbCreateGuid);

            newDbComm.ExecuteNonQuery();

            newDbComm.CommandText =
                string.Format(
                    "insert into RECEIVED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,RECEIVE_DATE,CREATION_DATE,RECEIVED_BY_ID,APPLICATION_SERVER_ID) values (GEN_ID(HIBERNATE_SEQUENCE, 1),'{3}',GEN_ID(HIBERNATE_SEQUENCE, 1),2,'{0}','{0}', {1}, {2})",
                    DateTime.Now.AddMinutes(3), newDbAppServId, oldDbAppServId, newDbCreateGuid);

            newDbComm.ExecuteNonQuery();

            // Old records between this pair are deleted first, so a repeated extraction leaves
            // only the new pair in the main database.
            mainDbComm.CommandText = string.Format("delete from RECEIVED_UPDATE where RECEIVED_BY_ID = {0} and APPLICATION_SERVER_ID = {1}",
                                                   oldDbAppServId, newDbAppServId);
            mainDbComm.ExecuteNonQuery();

            mainDbComm.CommandText = string.Format("delete from GENERATED_UPDATE where GENERATED_BY_ID = {0} and APPLICATION_SERVER_ID = {1}",
                                                   oldDbAppServId, newDbAppServId);
            mainDbComm.ExecuteNonQuery();

            mainDbComm.CommandText =
                string.Format(
                    "insert into RECEIVED_UPDATE (GUID,LAST_SEQUENCE_NUMBER,ID,GENERATION,RECEIVE_DATE,CREATION_DATE,RECEIVED_BY_ID,APPLICATION_SERVER_ID) values ('{2}',{4},{4},1,{0},{0},{1},{3})",
                    GetDateString(DateTime.Now.AddMinutes(1)), oldDbAppServId, oldDbCreateGuid, newDbAppServId, GetGenIdSqlString());

            mainDbComm.ExecuteNonQuery();

            mainDbComm.CommandText =
                string.Format(
                    "insert into GENERATED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,CONFIRMED,GENERATION_DATE,GENERATED_BY_ID,APPLICATION_SERVER_ID,REPLY_TO) values ({5},'{0}',{5},2,0,{1},{2},{3},'{4}')",
                    newDbCreateGuid, GetDateString(DateTime.Now.AddMinutes(2)), oldDbAppServId, newDbAppServId, oldDbCreateGuid, GetGenIdSqlString());

            mainDbComm.ExecuteNonQuery();
        }

        /// <summary>
        /// Uses @-prefixed parameter names. The parameters are cleared afterwards so that later
        /// statements on newDbComm do not carry them.
        /// </summary>
        private static void WritePrivateSecurityKey(IDbCommand newDbComm, long appServerId, SecurityKey securityKey)
        {
            newDbComm.CommandText = "update security_key set private_key = @priv where application_server_id = @app";
            AddParameter(newDbComm, "app", appServerId);
            AddParameter(newDbComm, "priv", securityKey.PrivateKey);
            newDbComm.ExecuteNonQuery();
            newDbComm.Parameters.Clear();
        }

        /// <summary>
        /// Adds a parameter with the given name and value to the command.
        /// </summary>
        private static void AddParameter(IDbCommand comm, string name, object value)
        {
            var p = comm.CreateParameter();
            p.Value = value;
            p.ParameterName = name;
            comm.Parameters.Add(p);
        }

        /// <summary>
        /// Parses the text form of a scalar; a null scalar throws.
        /// </summary>
        private static long GetLong(object obj)
        {
            return long.Parse(obj.ToString());
        }

        /// <summary>
        /// Копирует таблицу со структурной идентичностью.
        /// </summary>
        private static void CopyTable(IDbTransaction mainDbTran, string fromTable, FbTransaction newDbTran,
                                      string toTable)
        {
            // The insert command is generated from an empty select on the target table. Source
            // rows are read with a TMainCommand in the main transaction. On the first row, each
            // source column is matched to an insert parameter by case-insensitive name. An empty
            // source table inserts nothing and only logs completion.
            var rowCount = 0;
            using (var da = new FbDataAdapter(string.Format("select * from {0} where 1=0", toTable), newDbTran.Connection))
            using (var cb = new FbCommandBuilder(da))
            {
                // The adapter's select runs inside the new file's open transaction.
                da.SelectCommand.Transaction = newDbTran;
                var ic = cb.GetInsertCommand();
                ic.Prepare();

                using (TMainCommand comm = new TMainCommand
                    {
                        CommandType = CommandType.Text,
                        CommandText = string.Format("select * from {0}", fromTable),
                        Connection = mainDbTran.Connection,
                        Transaction = mainDbTran
                    })
                using (var dr = comm.ExecuteReader())
                {
                    FbParameter[] fbPars = null;

                    while (dr.Read())
                    {
                        if (fbPars == null)
                        {
                            fbPars = new FbParameter[dr.FieldCount];
                            for (var i = 0; i < dr.FieldCount; i++)
                            {
                                var srcFieldName = dr.GetName(i).ToUpper();
                                // SingleOrDefault throws when two parameters share a source column
                                // name that differs only in case.
                                var p = ic.Parameters.Cast<FbParameter>()
                                                     .Where(par => par.SourceColumn.ToUpper() == srcFieldName).SingleOrDefault();
                                if (p == null)
                                    throw new KiasuoException(string.Format("{0}({1}) не найден в результирующей базе", fromTable,
                                                                            dr.GetName(i)));
                                fbPars[i] = p;
                            }
                            // Unmatched source columns already threw above, so this catches target
                            // columns left unfilled. For example, 5 source columns against 6
                            // insert parameters throws here.
                            if (fbPars.Length != ic.Parameters.Count)
                                throw new KiasuoException(string.Format("{0} таблицы имеют разное количество полей в исходной и результирующей базах",
                                                                        fromTable));
                        }

                        // Values are passed as read, so DBNull stays null in the target.
                        for (var i = 0; i < dr.FieldCount; i++)
                            fbPars[i].Value = dr[i];

                        try
                        {
                            ic.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // Logs the exception, the insert text, the count of rows already
                            // copied and the failing row's first column, then rethrows the
                            // original exception.
                            log.Error(string.Format("Ошибка: {0},{1}", ex.GetType(), ex.Message));
                            log.Debug(string.Format("{0}", ic.CommandText));
                            log.Debug(string.Format("{0}", rowCount));
                            log.Debug(string.Format("{0}", dr[0]));
                            throw;
                        }
                        rowCount++;

                        // Logs progress every 1000 rows.
                        if (rowCount % 1000 == 0) log.Debug(string.Format("Table {0} - {1}", fromTable, rowCount));
                    }
                }
            }
            log.Debug(string.Format("Table {0}({1}) done", fromTable, rowCount));
        }
    }
}
