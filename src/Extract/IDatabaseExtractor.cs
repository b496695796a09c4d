/*
 * Declares database backup and extraction: asynchronous backup preparation, reading info bytes by
 * guid and size, restoring from a backup, and extracting an application server's data to a file.
 */
using System.IO;
using Contracts.DTO;
using Contracts.Utils;

namespace DB.Extract
{
	public interface IDatabaseExtractor
	{
		void PrepareDbBackupAsync(TaskAsyncResult result);
		byte[] ReadInfo(string infoGuid, int size);
		DbBackupInfo PrepareDbFromBackup();
		void MakeDbFromBackup(DbBackupInfo dbBackupInfo);
		void ExtractToFile(long appServerId, FileInfo file, bool cycle);
		void ExtractToFileAsync(long appServerId, FileInfo file, TaskAsyncResult result, bool createMigrationCycle);
	}
}
