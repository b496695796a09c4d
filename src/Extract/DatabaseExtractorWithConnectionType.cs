/*
 * Extracts the data of one application server from the main database into a new Firebird database
 * file. The schema comes from a metadata-only backup of a template database, restored into the
 * target file. Extract scripts and an admin user check then run on the main database, and static
 * and prefixed dynamic tables are copied with triggers off and foreign keys dropped. After that,
 * the generator, the actor default and the security key are adjusted. Finally, matching
 * update-exchange records are written into both databases. Subclasses supply the template
 * connection string, the id-generator SQL, the date literals and trigger switching.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Common.Logging;
using Contracts;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.Utils;
using DB.Database;
using DB.Database.Firebird;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Spring.Data.Common;

namespace DB.Extract
{
    /// <summary>
    /// Класс содержит логику по выгрузке данных по конкретному Юр. лицу в отдельную базу фаирбирд
    /// Выгрузка может производиться как с использованием такого же провайдера БД (например, используя MS SQL),
    ///     так и с использованием своей специфики, например, FirebirdSql.Data.FirebirdClient.FirebirdBackup
    /// </summary>
    public abstract class DatabaseExtractor<TMainConnection, TMainCommand> : IDatabaseExtractor
        where TMainConnection : IDbConnection
        where TMainCommand : IDbCommand, new ()
    {
        /// <summary>
        /// {0} receives the target file's full path. The same string serves the restore and every
        /// later connection to the new database.
        /// </summary>
        public const string ConnectionTemplate
                    = "ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;";
        private static readonly ILog log = LogManager.GetLogger(typeof (DatabaseExtractor<,>));

        /// <summary>
        /// Set only by the Database setter, so Database must be assigned before any extraction.
        /// </summary>
        private IExtractLogic extractLogic;
        private IDatabase database;

        /// <summary>
        /// Each connection it creates is cast to TMainConnection, so the provider must create that
        /// type.
        /// </summary>
        public IDbProvider DbProvider { protected get; set; }

        public IDatabase Database
        {
            set
            {
                database = value;
                // A new database replaces the extract logic, so the scripts and the dynamic table
                // prefix follow its prefix.
                extractLogic = new ExtractLogic {Prefix = database.Prefix};
            }
        }

        #region Контракт с Spring

        /// <summary>
        /// Passes no result, so an empty result with empty progress is used and the produced file
        /// is left on disk.
        /// </summary>
        public void ExtractToFile(long appServerId, FileInfo file)
        {
            ExtractToFileAsync(appServerId, file, null);
        }

        public void ExtractToFileAsync(long appServerId, FileInfo file, TaskAsyncResult result)
        {
            // Replacing null lets the progress calls below run without checks. The empty type also
            // marks that the file must not be read back at the end.
            if (result == null)
                result = new EmptyTaskAsyncResult { Progress = new EmptyProgress() };
            result.Progress.Start();

            string connectionString = string.Format(ConnectionTemplate, file.FullName);

            // Создание новой базы. 
            FbBackupFile backupFile = new FbBackupFile(Path.GetTempFileName(), 65535);
            result.Progress.Label("Создание схемы новой базы");
            // A metadata-only backup of the subclass's template database yields an empty database
            // with the target schema.
            FbBackup backup = new FbBackup
                                  {
                                      ConnectionString = GetConnectionStringToFbDatabaseExample(),
                                      Options = FbBackupFlags.MetaDataOnly | FbBackupFlags.NonTransportable,
                                      Verbose = true
                                  };
            backup.ServiceOutput += backup_ServiceOutput;
            backup.BackupFiles.Add(backupFile);
            backup.Execute();

            result.Progress.Label("Выбор данных для выгрузки");
            // This connection stays open through the whole copy. Scripts, the admin user setup and
            // every table read share mainTransaction, so rows written by the first two are visible
            // to the reads.
            using (TMainConnection mainConnection = (TMainConnection)DbProvider.CreateConnection())
            {
                mainConnection.Open();
                var mainTransaction = mainConnection.BeginTransaction();

                IDbCommand mainDbComm = mainConnection.CreateCommand();
                mainDbComm.CommandType = CommandType.Text;
                mainDbComm.Transaction = mainTransaction;

                foreach (string expString in extractLogic.ScriptExp(appServerId))
                {
                    try
                    {
                        result.Progress.Label("%exp");
                        // Line breaks, tabs and semicolons become spaces so each script runs as
                        // one statement. A semicolon inside a string literal is replaced as well.
                        string sql = expString.Replace("\n", " ").Replace("\t", " ").Replace(';', ' ');
                        mainDbComm.CommandText = sql;
                        mainDbComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Rethrows with the failing script text as the message and the original
                        // error as the inner exception.
                        throw new Exception(expString, ex);
                    }
                }
                CreateUsersAndRoles(mainDbComm, appServerId);

                // Восстановление новой базы
                FbRestore restore = new FbRestore();
                // Replace lets the restore overwrite an existing file at the target path.
                restore.Options |= FbRestoreFlags.Replace;
                restore.ConnectionString = connectionString;
                restore.Verbose = true;
                restore.ServiceOutput += backup_ServiceOutput;
                restore.BackupFiles.Add(new FbBackupFile(backupFile.BackupFile, 0));
                restore.Execute();
                
                using (var newDatabaseConnection = new FbConnection(connectionString))
                {
                    newDatabaseConnection.Open();

                    IList<IForeignKey> keys;
                    // Foreign keys are dropped in a separate committed transaction before any data
                    // moves, so tables can be filled in any order.
                    using (var fbTransaction = newDatabaseConnection.BeginTransaction())
                    {
                        keys = DisableForeignKeys(fbTransaction);

                        fbTransaction.Commit();
                    }

                    using (var newDbTran = newDatabaseConnection.BeginTransaction())
                    using (var newDbComm = newDatabaseConnection.CreateCommand())
                    {
                        newDbComm.CommandType = CommandType.Text;
                        newDbComm.Transaction = newDbTran;

                        // Triggers are off while rows are copied and turned back on before the
                        // commit.
                        EnableTriggers(newDbComm, false);

                        result.Progress.Label("Выгрузка справочников");
                        // Dictionary tables have the same name on both sides.
                        foreach (string table in ExtractLogic.StaticTableNames)
                        {
                            result.Progress.Label("%stat");
                            CopyTable(mainTransaction, mainConnection, table, newDbTran, table);
                        }

                        // Dynamic tables are read under the prefixed name and written under the
                        // plain name. For example, with prefix X_ and table T, the rows of X_T go
                        // into T.
                        string prefix = ((ExtractLogic) extractLogic).Prefix;
                        result.Progress.Label("Выгрузка данных");
                        foreach (string table in ExtractLogic.DynamicTableNames)
                        {
                            result.Progress.Label("%dyn");
                            CopyTable(mainTransaction, mainConnection, prefix + table, newDbTran, table);
                        }

                        // These steps run after the copy because they read or change copied rows.
                        // For example, the generator value comes from the copied
                        // application_server row.
                        SetGenerator(newDbComm, appServerId);
                        ChangeActorId(newDbComm, appServerId);
                        WriteSecurityKey(newDbComm, appServerId);

                        EnableTriggers(newDbComm, true);

                        newDbTran.Commit();
                    }

                    // Each key is recreated in its own transaction and logged by name, so a
                    // failure points to one key and keys created before it stay committed.
                    foreach (IForeignKey foreignKey in keys)
                    {
                        using (var fbTransaction = newDatabaseConnection.BeginTransaction())
                        {
                            EnableForeignKeys(fbTransaction, new List<IForeignKey> { foreignKey });
                            log.Debug(foreignKey.Name);

                            fbTransaction.Commit();
                        }
                    }
                }
            }
            result.Progress.Label("Генерация цикла миграции");
            // Fresh connections to both databases record a completed exchange of updates between
            // the two servers. The new database commits first, then the main one, and only after
            // GenerateMigrationCycle returns.
            using (var mainDatabaseConnection = (TMainConnection)DbProvider.CreateConnection())
            {
                mainDatabaseConnection.Open();

                using (var mainDbTran = mainDatabaseConnection.BeginTransaction())
                using (var mainDbComm = mainDatabaseConnection.CreateCommand())
                {
                    mainDbComm.Transaction = mainDbTran;
                    mainDbComm.CommandType = CommandType.Text;

                    using (var newDatabaseConnection = new FbConnection(connectionString))
                    {
                        newDatabaseConnection.Open();

                        using (var newDbTran = newDatabaseConnection.BeginTransaction())
                        using (var newDbComm = newDatabaseConnection.CreateCommand())
                        {
                            newDbComm.Transaction = newDbTran;
                            newDbComm.CommandType = CommandType.Text;

                            GenerateMigrationCycle(mainDbComm, newDbComm, appServerId);
                            
                            newDbTran.Commit();
                        }
                        // Clears pooled connections for the new file's connection string so none
                        // holds the file when it is read and deleted below.
                        FbConnection.ClearPool(newDatabaseConnection);
                    }
                    mainDbTran.Commit();
                }
            }
           
            // Only a caller-supplied result receives the file's bytes, and the file is then
            // deleted. With ExtractToFile the file itself remains the output.
            if (!(result is EmptyTaskAsyncResult))
            {
                result.Progress.Label("Формирование новой базы");
                FileStream stream = file.OpenRead();

                // The whole file is read into one array whose size is the file length cast to int.
                result.FinalResult = new byte[stream.Length];
                stream.Read((byte[])result.FinalResult, 0, (int)stream.Length);
                stream.Close();

                file.Delete();
            }
            result.Progress.Finish();
        }

        /// <summary>
        /// Reads every foreign key of the new database and drops each one. It returns them so each
        /// can later be recreated from its create statement.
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
        /// A state of true runs each key's create statement and false its drop statement, each as
        /// its own command in the given transaction.
        /// </summary>
        private static void SetForeignKeyStates(IList<IForeignKey> keys, bool state, IDbTransaction transaction)
        {
            foreach (var key in keys)
            {
                using (var disableFkComm = transaction.Connection.CreateCommand())
                {
                    disableFkComm.CommandText = state ? key.CreateStatement : key.DropStatement;
                    log.Debug(disableFkComm.CommandText);

                    disableFkComm.Transaction = transaction;
                    disableFkComm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Maps a base table name to its prefixed name in the main database.
        /// </summary>
        string Exp(string table)
        {
            return database.Prefix + table;
        }

        /// <summary>
        /// Makes sure the server has an admin user, linked to the default admin role, in the main
        /// database's prefixed tables before they are copied. If such a user already exists,
        /// nothing is changed.
        /// </summary>
        private void CreateUsersAndRoles(IDbCommand mainDbComm, long appServerId)
        {
            mainDbComm.CommandText = string.Format("select count(u.Id) from {0} u where u.user_name='{1}' and u.application_server_id={2}",
                Exp("USERS"), DtoUser.AdminRoleName, appServerId);

            int count = int.Parse(mainDbComm.ExecuteScalar().ToString());
            if (count == 0) //Если в базе нет рядового администратора, то создаем
            {
                // The id comes from the subclass's generator SQL inside the statement, so it is
                // read back by name below.
                mainDbComm.CommandText = string.Format(@"insert into {0} (id, user_name, description, psw, application_server_id, version)
                    values ({1}, '{2}', '{3}', 'd41d8cd98f00b204e9800998ecf8427e', {4}, 0)",
                Exp("USERS"),
                GetGenIdSqlString(),
                DtoUser.AdminRoleName,
                DtoUser.AdminDescription,
                appServerId
                    );
                mainDbComm.ExecuteNonQuery();
                
                mainDbComm.CommandText = String.Format("select u.id from {0} u where u.user_name='{1}' and u.application_server_id={2}",
                    Exp("USERS"), DtoUser.AdminRoleName, appServerId);
                mainDbComm.ExecuteNonQuery();
                long userId = long.Parse(mainDbComm.ExecuteScalar().ToString());

                // Takes the admin role flagged as default. ExecuteScalar gives the id from the
                // first row.
                mainDbComm.CommandText = String.Format("select r.id from {0} r where r.role_name='{1}' and r.is_default=1",
                    Exp("ROLES"), DtoUser.AdminRoleName);
                mainDbComm.ExecuteNonQuery();
                long roleId = long.Parse(mainDbComm.ExecuteScalar().ToString());

                // Links the new user to that role. The link id also comes from the generator SQL.
                mainDbComm.CommandText = String.Format(@"insert into {0} (id, user_id, role_id) values ({1}, {2}, {3})",
                Exp("USER_TO_ROLE"),
                GetGenIdSqlString(),
                userId, roleId
                    );
                mainDbComm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Receives backup and restore service output and ignores it.
        /// </summary>
        static void backup_ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
        }

        private static void ChangeActorId(IDbCommand newDbComm, long appServerId)
        {
            // Migration records created later in the extracted database get this server's id as
            // their default actor.
            newDbComm.CommandText = string.Format("alter table MIGRATION_RECORD alter ACTOR_ID  set DEFAULT {0}", appServerId);
            newDbComm.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the server row's current_id from the new database and sets HIBERNATE_SEQUENCE to
        /// it, so ids generated there continue from that value. Subclasses may override this.
        /// </summary>
        protected virtual void SetGenerator(IDbCommand newDbComm, long appServerId)
        {
            newDbComm.CommandText = string.Format("select a.current_id from application_server a where a.id = {0}", appServerId);
            object obj = newDbComm.ExecuteScalar();

            newDbComm.CommandText = string.Format("SET GENERATOR HIBERNATE_SEQUENCE TO {0}", obj);
            newDbComm.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes mirrored update records so each database sees the other as already synchronised.
        /// In time order, the new side sends (now), the main side receives (+1 min), the main side
        /// replies (+2 min) and the new side receives (+3 min).
        /// </summary>
        private void GenerateMigrationCycle(IDbCommand mainDbComm, IDbCommand newDbComm, long newDbAppServId)
        {
            // Тут генерим цикл миграции для того, чтобы новую базу данных можно было пропускать через сервис миграции
            // Выбираем идентификатор сервера, с которого выгрузили базу.
            mainDbComm.CommandText =
                string.Format(
                    "select a.APPLICATION_SERVER_ID from Application_Server a where a.id = {0}", newDbAppServId);
            // The server the data came from is the APPLICATION_SERVER_ID stored on the extracted
            // server's row.
            long mainDbAppServId = GetLong(mainDbComm.ExecuteScalar());

            string guidFrom = Guid.NewGuid().ToString();// переправляемый guid  и 

            string guid2 = Guid.NewGuid().ToString(); //полученный  с другой базы
            // отправка Send_update на новую базу
            newDbComm.CommandText = string.Format(@"insert into GENERATED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,CONFIRMED,GENERATION_DATE,GENERATED_BY_ID,APPLICATION_SERVER_ID) values (GEN_ID(HIBERNATE_SEQUENCE, 1),'{3}',GEN_ID(HIBERNATE_SEQUENCE, 1),1,1,'{0}',{1}, {2}) ",
                DateTime.Now, newDbAppServId, mainDbAppServId, guidFrom);
            // In the new database this is a generation-1 update to the main server, already
            // confirmed and carrying guidFrom. Its two GEN_ID calls give ID and
            // LAST_SEQUENCE_NUMBER separate sequence values. The date is DateTime.Now as text, not
            // GetDateString.
            newDbComm.ExecuteNonQuery();

            // отправлен  на  старую базу Get_update
            newDbComm.CommandText =string.Format(@"insert into RECEIVED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,RECEIVE_DATE,CREATION_DATE,RECEIVED_BY_ID,APPLICATION_SERVER_ID) values (GEN_ID(HIBERNATE_SEQUENCE, 1),'{3}',GEN_ID(HIBERNATE_SEQUENCE, 1),2,'{0}','{0}', {1}, {2})",
                DateTime.Now.AddMinutes(3), newDbAppServId, mainDbAppServId, guid2);
            // Generation 2 carries guid2, the reply that the main side records below as its own
            // generated update.
            newDbComm.ExecuteNonQuery();

            // принят get_update на главной бд
            mainDbComm.CommandText =
               string.Format(@"delete from RECEIVED_UPDATE where RECEIVED_BY_ID = {0} and APPLICATION_SERVER_ID = {1}", 
                             mainDbAppServId, newDbAppServId);
            // Removes any existing exchange records between the two servers in the main database
            // before the mirrored ones are added.
            mainDbComm.ExecuteNonQuery();

            // принят Send_UPdate на главной бд
            mainDbComm.CommandText =string.Format(@"delete from GENERATED_UPDATE where GENERATED_BY_ID = {0} and APPLICATION_SERVER_ID = {1}",
                mainDbAppServId, newDbAppServId);
                
            mainDbComm.ExecuteNonQuery();

           // чтобы не было закольцовки выполнения обновлений, добавляем полученное обновление в бд, с которой выгружалась бд
            mainDbComm.CommandText =
                string.Format(@"insert into RECEIVED_UPDATE (GUID,LAST_SEQUENCE_NUMBER,ID,GENERATION,RECEIVE_DATE,CREATION_DATE,RECEIVED_BY_ID,APPLICATION_SERVER_ID) values ('{2}',{4},{4},1,{0},{0},{1},{3})",
                              GetDateString(DateTime.Now.AddMinutes(1)), mainDbAppServId, guidFrom, newDbAppServId, GetGenIdSqlString());
            
            // The main side records guidFrom as received from the new server. GetGenIdSqlString
            // fills both ID and LAST_SEQUENCE_NUMBER.
            mainDbComm.ExecuteNonQuery();

            // тоже самое, но со стороны клирура, чтобы не было подтверждения полученного обновления

            mainDbComm.CommandText = string.Format(@"insert into GENERATED_UPDATE (ID,GUID,LAST_SEQUENCE_NUMBER,GENERATION,CONFIRMED,GENERATION_DATE,GENERATED_BY_ID,APPLICATION_SERVER_ID,REPLY_TO) values ({5},'{0}',{5},2,0,{1},{2},{3},'{4}')",
                guid2, GetDateString(DateTime.Now.AddMinutes(2)), mainDbAppServId, newDbAppServId, guidFrom, GetGenIdSqlString());
            // The main side records guid2 as its own generation-2 update to the new server. It is
            // unconfirmed and has REPLY_TO set to guidFrom.
            mainDbComm.ExecuteNonQuery();


        }

        /// <summary>
        /// Sets the private key of this server's security_key rows in the new database to a fixed
        /// text. If there are no rows, it inserts one with a null public key.
        /// </summary>
        private static void WriteSecurityKey(IDbCommand comm, long appServerId)
        {
            comm.CommandText = string.Format("select count(*) from security_key where application_server_id = {0}", appServerId);
            long cnt = GetLong(comm.ExecuteScalar());

            if (cnt > 0)
            {
                comm.CommandText = string.Format("update security_key set private_key = 'XXX' where application_server_id = {0}", appServerId);
                comm.ExecuteNonQuery();
            }
            else
            {
                // Only this branch binds the server id through a command parameter instead of
                // formatting it into the text.
                comm.CommandText = "insert into security_key (ID, PUBLIC_KEY, PRIVATE_KEY, APPLICATION_SERVER_ID) values (GEN_ID(HIBERNATE_SEQUENCE, 1), null, 'XXX', @app)";
                var par = comm.CreateParameter();
                par.Value = appServerId;
                par.ParameterName = "@app";
                
                comm.Parameters.Add(par);
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Connection string of the template Firebird database whose schema is copied.
        /// </summary>
        protected abstract string GetConnectionStringToFbDatabaseExample();
        /// <summary>
        /// SQL expression that yields a new id in the main database. It is inlined into insert
        /// statements.
        /// </summary>
        protected abstract string GetGenIdSqlString();

        /// <summary>
        /// Parses through text, so a numeric scalar of any provider type works. A null scalar
        /// throws.
        /// </summary>
        private static long GetLong(object obj)
        {
            return long.Parse(obj.ToString());
        }

        /// <summary>
        /// Date literal in the main database's SQL. It is inserted unquoted, so it must carry its
        /// own quoting.
        /// </summary>
        protected abstract string GetDateString(DateTime date);
        protected abstract void EnableTriggers(IDbCommand command, bool enable);

        /// <summary>
        /// Copies every row of fromTable in the main database into toTable in the new database
        /// through one prepared insert.
        /// </summary>
        private static void CopyTable(IDbTransaction mainDbTran, TMainConnection mainDbConn, string fromTable, FbTransaction newDbTran, string toTable)
        {
            int count = 0;
           
            // The empty select only shows the command builder the target columns it builds the
            // insert from.
            using (FbDataAdapter fbDataAdapter = new FbDataAdapter("select * from " + toTable + " where 1=0", newDbTran.Connection))
            using (var builder = new FbCommandBuilder(fbDataAdapter))
            {
                fbDataAdapter.SelectCommand.Transaction = newDbTran;

                var insertCommand = builder.GetInsertCommand();
                insertCommand.Prepare();

                using (var command = new TMainCommand { CommandText = "select * from " + fromTable, 
                                                         Connection = mainDbConn,
                                                         Transaction = mainDbTran})
                using (var oradr = command.ExecuteReader())
                {
                    while (oradr.Read())
                    {
                        int fieldCount = oradr.FieldCount;
                        for (int i = 0; i < fieldCount; i++)
                        {
                            // Source columns are matched to insert parameters by name, ignoring
                            // case. Single throws if a source column has no target column, so the
                            // source must not have extra columns.
                            FbParameter par = insertCommand.Parameters
                                                  .Cast<FbParameter>()
                                                  .Where(p => p.SourceColumn.ToUpper() == oradr.GetName(i).ToUpper())
                                                  .Single();

                            par.Value = oradr[i];
                        }
                        try
                        {
                            insertCommand.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // Logs the error type and message, the insert text, the rows inserted
                            // so far and the failing row's first column, then rethrows unchanged.
                            log.Error(String.Format("Ошибка: {0},{1}", ex.GetType(), ex.Message));
                            log.Debug(String.Format("{0}", insertCommand.CommandText));
                            log.Debug(String.Format("{0}", count));
                            log.Debug(String.Format("{0}", oradr[0]));
                            throw;
                        }
                        count++;
                        // Logs progress every 1000 rows. For a 2500-row table, lines appear at
                        // 1000 and 2000, then the final line reports 2500.
                        if (count % 1000 == 0)
                        {
                            log.Debug(String.Format("Table {0} - {1}", fromTable, count));
                        }
                    }
                }
            }
            log.Debug(String.Format("Table {0}({1}) done", fromTable, count));
        }
        #endregion
    }
}
