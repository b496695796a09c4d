/*
 * Backs up and restores Firebird databases through the Firebird service API, and supplies the
 * Firebird SQL fragments that the DatabaseExtractor base asks for. A backup runs FbBackup into a
 * temp file, gzips and then encrypts it into a second temp file, deletes the first, and registers
 * the second in outBackups under a new GUID. The caller then drains that file chunk by chunk with
 * ReadInfo, which closes and deletes it once a read returns nothing. A restore runs the pipeline
 * in reverse: decrypt, decompress, then FbRestore into a fresh database file. outBackups belongs
 * to the instance, so ReadInfo only finds backups made by that same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Contracts.DTO;
using Contracts.Exceptions;
using Contracts.Utils;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using NHibernate.Engine;


namespace DB.Extract
{
    public class FbDatabaseExtractor : DatabaseExtractor<FbCommand>
    {
        /// <summary>
        /// The setter is public but only this class and its subclasses can read the value.
        /// </summary>
        public ISessionFactoryImplementor SessionFactory { protected get; set; }

        
        /// <summary>
        /// Runs the whole backup synchronously on the calling thread against the live connection
        /// string, and reports progress and the resulting backup id through result.
        /// </summary>
        public override void PrepareDbBackupAsync(TaskAsyncResult result)
        {
            InnerPrepareDbBackup(DbProvider.ConnectionString, result);
        }

        protected override string GetConnectionStringToFbDatabaseExample()
        {
            return DbProvider.ConnectionString;
        }

        /// <summary>
        /// GEN_ID advances the HIBERNATE_SEQUENCE generator by 1 and yields the new value, so each
        /// evaluation inside a statement produces a fresh id.
        /// </summary>
        protected override string GetGenIdSqlString()
        {
            return "GEN_ID(HIBERNATE_SEQUENCE, 1)";
        }

        /// <summary>
        /// Fractional seconds are dropped, so two times within the same second render as the same
        /// literal.
        /// </summary>
        protected override string GetDateString(DateTime date)
        {
            return string.Format("TIMESTAMP '{0}'", date.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        protected override void EnableTriggers(System.Data.IDbCommand command, bool enable)
        {
            // Stores 1 to disable and 0 to enable in the USER_TRANSACTION context, which lasts
            // only until the current transaction ends, so command must share the transaction of
            // the statements that follow. Firebird itself skips no trigger on this value; only
            // triggers that read it with RDB$GET_CONTEXT react.
            command.CommandText = string.Format("execute block as begin RDB$SET_CONTEXT('USER_TRANSACTION', 'TRIGGERS_DISABLED', '{0}'); end",
                                               enable ? 0 : 1);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Maps each id handed out by StoreInfo to an open read stream over its encrypted file; the
        /// stream position carries progress between ReadInfo calls.
        /// </summary>
        private readonly IDictionary<string, FileStream> outBackups = new Dictionary<string, FileStream>();

        /// <summary>
        /// Returns up to size bytes from the stream's current position, and an unknown id throws.
        /// Example: a 2500-byte file read with size 1000 yields 1000, 1000, 500 and then an empty
        /// array, at which point the file is closed and deleted.
        /// </summary>
        public override byte[] ReadInfo(string infoGuid, int size)
        {
            if (!outBackups.ContainsKey(infoGuid))
                throw new KiasuoException("Запрошенный бэкап не существует");
            // A size of -1 asks for the full file length; after earlier reads only the remainder
            // comes back, because Read stops at the end.
            if (size == -1)
                size = (int)outBackups[infoGuid].Length;
            var result = new byte[size];
            int read = outBackups[infoGuid].Read(result, 0, size);
            if (read == 0)
                RemoveInfo(infoGuid);
            // Trims the buffer to the bytes actually read, so the last chunk is short and the end
            // shows up as an empty array.
            Array.Resize(ref result, read);
            return result;
        }

        /// <summary>
        /// result may be null, in which case nothing is reported; the returned string is the id for
        /// ReadInfo.
        /// </summary>
        public string InnerPrepareDbBackup(string connectionString, TaskAsyncResult result)
        {
            if (result != null)
            {
                result.Progress.Start();
                result.AddResult("Создание бэкапа БД");
            }
            var fileBackup = new FbBackupFile(Path.GetTempFileName(), 65535);
            var srv = new FbBackup { ConnectionString = connectionString, Options = FbBackupFlags.NoGarbageCollect, Verbose = true };
            srv.ServiceOutput += delegate {};
            srv.BackupFiles.Add(fileBackup);
            srv.Execute();
            if (result != null)
                result.AddResult("Шифрование и сжатие бэкапа БД");
            var outfile = Path.GetTempFileName();
            // Data flows from the source file through gzip and CryptoStream into fw, so the backup
            // is compressed before it is encrypted. leaveOpen true keeps the crypto stream open
            // when gzip closes.
            using (var fw = new FileStream(outfile, FileMode.Create))
            {
                using (CryptoStream fwCrypto = CryptoService.GetCryptoStreamForBackup(fw, true))
                using (var destination = new System.IO.Compression.GZipStream(fwCrypto, System.IO.Compression.CompressionMode.Compress, true))
                using (var source = new FileStream(fileBackup.BackupFile, FileMode.Open, FileAccess.Read))
                {
                    const int bufferSize = 1024 * 1024;
                    var buffer = new byte[bufferSize];
                    int len;
                    while ((len = source.Read(buffer, 0, bufferSize)) > 0)
                    {
                        destination.Write(buffer, 0, len);
                    }
                    destination.Flush(); // нужно, так как gzip.Dispose() не вызывает Flush для lowerStream
                    destination.Close(); // нужно, так как gzip.Dispose() не закрывается
                    // FlushFinalBlock has to come after gzip is closed, so that the gzip trailer
                    // is encrypted and the final padded block is written before fw is disposed.
                    fwCrypto.Flush();
                    fwCrypto.FlushFinalBlock();
                }
            }
            // The temporary file made by FbBackup is deleted here; only the encrypted output
            // is registered.
            File.Delete(fileBackup.BackupFile);
            var outInfoId = StoreInfo(outfile);
            if (result != null)
            {
                result.FinalResult = outInfoId;
                result.AddResult("Процесс окончен");
                result.Progress.Finish();
            }
            return outInfoId;
        }

        private string StoreInfo(string fileName)
        {
            var currentReadingStreamId = Guid.NewGuid().ToString();
            outBackups.Add(currentReadingStreamId, new FileStream(fileName, FileMode.Open, FileAccess.Read));
            return currentReadingStreamId;
        }

        private void RemoveInfo(string infoGuid)
        {
            var name = outBackups[infoGuid].Name;
            outBackups[infoGuid].Close();
            File.Delete(name);
        }

        /// <summary>
        /// Returns an empty DbBackupInfo. InnerMakeDbFromBackup later reads its Stream, so that
        /// must be set before the object goes to MakeDbFromBackup.
        /// </summary>
        public override DbBackupInfo PrepareDbFromBackup()
        {
            return new DbBackupInfo();
        }

        public override void MakeDbFromBackup(DbBackupInfo dbBackupInfo)
        {
            const string newfileName = "..\\..\\data\\converted.new";
            var fileName = InnerMakeDbFromBackup(dbBackupInfo);
            // File.Move throws if the destination exists, so any earlier file at that path,
            // resolved against the current directory, is removed first.
            if (System.IO.File.Exists(newfileName))
                System.IO.File.Delete(newfileName);
            System.IO.File.Move(fileName, newfileName);
        }

        public string InnerMakeDbFromBackup(DbBackupInfo dbBackupInfo)
        {
            // Rewinding requires a seekable stream and makes the read start from the beginning
            // even if the stream was read before.
            dbBackupInfo.Stream.Position = 0;
            string inputFileName = Path.GetTempFileName();
            using (var fw = new FileStream(inputFileName, FileMode.Create))
            {
                // Mirrors the backup pipeline. The same CryptoService helper, called here with
                // false, decrypts, and gzip then decompresses into the temp file.
                using (CryptoStream fwCrypto = CryptoService.GetCryptoStreamForBackup(dbBackupInfo.Stream, false))
                using (var source = new System.IO.Compression.GZipStream(fwCrypto, System.IO.Compression.CompressionMode.Decompress, true))
                {
                    const int bufferSize = 1024 * 1024;
                    var buffer = new byte[bufferSize];
                    int len;
                    while ((len = source.Read(buffer, 0, bufferSize)) > 0)
                    {
                        fw.Write(buffer, 0, len);
                    }
                }
            }

            // GetTempFileName already creates this file empty, so the Replace flag is needed for
            // the restore to write over it. The path is returned and the caller owns the file.
            var outFileName = Path.GetTempFileName();
            var restoreService = new FbRestore();
            restoreService.Options |= FbRestoreFlags.Replace;
            restoreService.ConnectionString = string.Format(ConnectionTemplate, outFileName);
            restoreService.Verbose = true;
            restoreService.ServiceOutput += delegate { };
            restoreService.BackupFiles.Add(new FbBackupFile(inputFileName, 0));
            restoreService.Execute();

            File.Delete(inputFileName);
            return outFileName;
        }
    }
}
