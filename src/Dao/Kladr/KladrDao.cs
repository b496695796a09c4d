/*
 * Reads a street-address hierarchy (region, district, settlement, street) from a Firebird
 * database, and rebuilds that database from two DBF files. The read methods share one generic
 * reader that opens its own connection per query, joins parents by name and returns rows lazily.
 * The rebuild parses both DBF files into memory first, keeping only records whose code starts with
 * a listed region prefix. It then copies the current database's schema into an empty temporary
 * file, inserts parents before children in one transaction, and swaps that file in for the
 * database at DbPath. DbPath must be set before any call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Dao.Kladr.DbfReader;
using Contracts.DTO.Dictionaries.Kladr;
using Spring.Transaction.Interceptor;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

namespace DB.Dao.Kladr
{
	public class KladrDao : BaseDao, IKladrDao
	{
		/// <summary>
		/// Two-digit code prefixes to import; records whose first two code characters are not
		/// listed here are dropped by UpdateKladr.
		/// </summary>
		private readonly IList<string> needRegions = new List<string>
		                                               	{
		                                               		"24"
		                                               	};

		/// <summary>
		/// Kept so UpdateKladr can delete and replace the database file.
		/// </summary>
		private string dbPath;
		private string connectionString;

		public string DbPath
		{
			// Write-only; setting the path also rebuilds the connection string that every read and
			// the rebuild's schema backup use. It is not pooled: a pooled connection would keep the
			// file a rebuild replaces.
			set
			{
				dbPath = value;
				connectionString =
					string.Format(
						"ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;Pooling=false;", value);
			}
		}

		#region memb

		/// <summary>
		/// Returns every region, unordered, as id, text, type in columns 0 to 2 as ReadKladr
		/// expects.
		/// </summary>
		private static FbCommand CreateSelectRegionsCommand(FbConnection connection)
		{
			var createSelectKladrRegionsCommand = connection.CreateCommand();
			createSelectKladrRegionsCommand.CommandText = @"select id, text, type from region";
			createSelectKladrRegionsCommand.CommandType = CommandType.Text;
			return createSelectKladrRegionsCommand;
		}

		/// <summary>
		/// Districts are matched by the region's name, not its id, so every region row carrying
		/// that text contributes its districts.
		/// </summary>
		private static FbCommand CreateSelectDistrictsCommand(FbConnection connection, string region)
		{
			FbCommand createSelectQuliterRayoCommand = connection.CreateCommand();
			createSelectQuliterRayoCommand.CommandText =
				@"
select kd.id, kd.text, kd.type
from district kd, region kr
where kr.text=@region and
kd.region_id=kr.id
order by kd.text";
			createSelectQuliterRayoCommand.CommandType = CommandType.Text;
			createSelectQuliterRayoCommand.Parameters.Add("region", region);
			return createSelectQuliterRayoCommand;
		}

		/// <summary>
		/// Same column layout as the other selects, filtered by the parent region and district
		/// names.
		/// </summary>
		private static FbCommand CreateSelectSettlementsCommand(FbConnection connection, string regionName,
		                                                        string districtName)
		{
			FbCommand createSelectQuliterTownCommand = connection.CreateCommand();
			createSelectQuliterTownCommand.CommandText =
				@"
select ks.id, ks.text, ks.type
from settlement ks, district kd, region kr
where kr.text=@region and
kd.region_id=kr.id and
kd.text=@district and
ks.district_id=kd.id
order by ks.text";
			createSelectQuliterTownCommand.CommandType = CommandType.Text;
			createSelectQuliterTownCommand.Parameters.Add("region", regionName);
			createSelectQuliterTownCommand.Parameters.Add("district", districtName);
			return createSelectQuliterTownCommand;
		}

		/// <summary>
		/// Adds post_index as column 3, which GetStreets reads through its fill callback.
		/// </summary>
		private static FbCommand CreateSelectStreetsCommand(FbConnection connection, string regionName, string districtName,
		                                                    string settlementName)
		{
			FbCommand createSelectQuliterStreetCommand = connection.CreateCommand();
			createSelectQuliterStreetCommand.CommandText =
				@"
select kst.id, kst.text, kst.type, kst.post_index
from street kst, settlement ks, district kd, region kr
where kr.text=@region and
kd.region_id=kr.id and
kd.text=@district and
ks.district_id=kd.id and
ks.text=@settlement and
kst.settlement_id=ks.id
order by kst.text";
			createSelectQuliterStreetCommand.CommandType = CommandType.Text;
			createSelectQuliterStreetCommand.Parameters.Add("region", regionName);
			createSelectQuliterStreetCommand.Parameters.Add("district", districtName);
			createSelectQuliterStreetCommand.Parameters.Add("settlement", settlementName);
			return createSelectQuliterStreetCommand;
		}

		#endregion

		/// <summary>
		/// An iterator: nothing, not even the connection, runs until the caller enumerates, and the
		/// connection stays open until enumeration finishes or the enumerator is disposed.
		/// </summary>
		private IEnumerable<T> ReadKladr<T>(
			Func<FbConnection, FbCommand> createCommand,
			Action<IDataReader, T> fill)
			where T : Contracts.DTO.Dictionaries.Kladr.Kladr, new()
		{
			using (var connection = new FbConnection(connectionString))
			{
				// An unreachable or missing database yields an empty sequence instead of an
				// exception.
				try
				{
					connection.Open();
				}
				catch (FbException)
				{
					yield break;
				}

				using (FbCommand command = createCommand(connection))
				using (FbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Columns 0 to 2 must be id, text and type in every command passed in.
						var kladr = new T
						            	{
						            		Id = Convert.ToInt64(reader[0]),
						            		Text = Convert.ToString(reader[1]),
						            		Type = Convert.ToString(reader[2])
						            	};

						// Callers pass null when the base three columns are enough.
						if (fill != null)
							fill(reader, kladr);

						yield return kladr;
					}
				}
			}
		}

		/// <summary>
		/// The query itself runs later, when the returned sequence is enumerated, not inside this
		/// call.
		/// </summary>
		[Transaction(ReadOnly = true)]
		public IEnumerable<KladrRegion> GetRegions()
		{
			return ReadKladr<KladrRegion>(CreateSelectRegionsCommand, null);
		}

		[Transaction(ReadOnly = true)]
		public IEnumerable<KladrDistrict> GetDistricts(string regionName)
		{
			return ReadKladr<KladrDistrict>(connection => CreateSelectDistrictsCommand(connection, regionName),
			                                null);
		}

		[Transaction(ReadOnly = true)]
		public IEnumerable<KladrSettlement> GetSettlements(string regionName, string districtName)
		{
			return
				ReadKladr<KladrSettlement>(
					connection => CreateSelectSettlementsCommand(connection, regionName, districtName), null);
		}

		[Transaction(ReadOnly = true)]
		public IEnumerable<KladrStreet> GetStreets(string regionName, string districtName, string settlementName)
		{
			// The street select's fourth column carries the post index.
			return
				ReadKladr<KladrStreet>(
					connection => CreateSelectStreetsCommand(connection, regionName, districtName, settlementName),
					(r, k) => k.PostIndex = Convert.ToString(r[3]));
		}

		/// <summary>
		/// Both files are read fully before the database is touched, so a read failure leaves the
		/// current database in place.
		/// </summary>
		public void UpdateKladr(string kladrFileName, string streetsFileName)
		{
			var regions = new List<string[]>();
			var districts = new List<string[]>();
			var settlements = new List<string[]>();
			var streets = new List<string[]>();

			using (var dbf = new DbfTable(kladrFileName))
			{
				while (dbf.Next())
				{
					string code = dbf.GetString("code").Trim();
					// Codes shorter than 13 characters are skipped; LastNZero and the
					// Substring-based id helpers below would throw on them.
					if (code.Length < 13)
						continue;
					// Only records whose last two characters are zeros are kept.
					if (!LastNZero(code, 2))
						continue;
					if (!needRegions.Contains(code.Substring(0, 2)))
						continue;

					string text = dbf.GetString("name").Trim();
					string type = dbf.GetString("socr").Trim();

					// Classifies by trailing zeros: for code 1234500000000 the last 11 characters
					// are not all zero but the last 8 are, so it is a district; 1234567890100
					// fails both tests and becomes a settlement.
					if (LastNZero(code, 11))
						regions.Add(new[] {code, text, type});
					else if (LastNZero(code, 8))
						districts.Add(new[] {code, text, type});
					else
						settlements.Add(new[] {code, text, type});
				}
			}

			using (var dbf = new DbfTable(streetsFileName))
			{
				while (dbf.Next())
				{
					string code = dbf.GetString("code").Trim();
					// Street codes carry four more digits than the others, so 17 is the minimum
					// length.
					if (code.Length < 17)
						continue;
					if (!LastNZero(code, 2))
						continue;
					if (!needRegions.Contains(code.Substring(0, 2)))
						continue;

					string text = dbf.GetString("name").Trim();
					string type = dbf.GetString("socr").Trim();
					string postIndex = dbf.GetString("index").Trim();

					streets.Add(new[] {code, text, type, postIndex});
				}
			}

			// The new rows go into a file holding the current schema but no data.
			var tmpDbPath = RecreateKladrDb();
			// This connection is pooled, which is why ClearPool is called before the file is
			// moved.
			using (var connection =
				new FbConnection(string.Format("ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;",
				                               tmpDbPath)))
			{
				connection.Open();
				using (FbTransaction transaction = connection.BeginTransaction())
				{
					using (FbCommand command = connection.CreateCommand())
					{
						command.Transaction = transaction;
						command.CommandType = CommandType.Text;
						command.CommandText = "insert into region (id, text, type) values (@id, @text, @type)";
						command.Parameters.Add("id", FbDbType.BigInt);
						command.Parameters.Add("text", FbDbType.VarChar);
						command.Parameters.Add("type", FbDbType.VarChar);
						command.Prepare();

						// Regions go first because districts, settlements and streets all store
						// ids of parents inserted earlier in this transaction.
						foreach (var record in regions)
							SaveRegion(command, GetRegionId(record[0]), record[1], record[2]);

						FbCommand command2 = connection.CreateCommand();
						command2.Transaction = transaction;
						command2.CommandType = CommandType.Text;
						command2.CommandText =
							"insert into district (id, text, type, region_id) values (@id, @text, @type, @regionId)";
						command2.Parameters.Add("id", FbDbType.BigInt);
						command2.Parameters.Add("text", FbDbType.VarChar);
						command2.Parameters.Add("type", FbDbType.VarChar);
						command2.Parameters.Add("regionId", FbDbType.BigInt);
						command2.Prepare();

						// Ids of saved districts, used to skip settlements whose district was
						// never inserted.
						var districtCodes = new List<long>();
						foreach (var record in districts)
						{
							long regionId = GetRegionId(record[0]);
							long districtId = GetDistrictId(record[0]);
							SaveDistrict(command2, districtId, record[1], record[2], regionId);
							districtCodes.Add(districtId);
						}

						// command is re-pointed at another table; its parameters are cleared and
						// added again for that table's columns.
						command.Parameters.Clear();
						command.CommandText =
							"insert into settlement (id, text, type, district_id) values (@id, @text, @type, @districtId)";
						command.Parameters.Add("id", FbDbType.BigInt);
						command.Parameters.Add("text", FbDbType.VarChar);
						command.Parameters.Add("type", FbDbType.VarChar);
						command.Parameters.Add("districtId", FbDbType.BigInt);
						command.Prepare();

						var settlementCodes = new List<long>();
						foreach (var record in settlements)
						{
							long regionId = GetRegionId(record[0]);
							long districtId = GetDistrictId(record[0]);
							// Settlements whose type, lower-cased, equals this value are not
							// imported at all.
							if (record[2].ToLower() == "тер")
								continue;
							if (!districtCodes.Contains(districtId))
							{
								// A district id equal to the region id means the settlement sits
								// directly under the region; for those a district row is created
								// from the region's own name and type, with the region id as its
								// id. Other settlements without a saved district are dropped.
								if (districtId != regionId)
									continue;
								// Pads the id back to 13 characters so a region prefix starting
								// with zero still matches its stored code; Single throws if not
								// exactly one region record matches.
								string[] r = regions.Single(t => t[0] == regionId.ToString().PadLeft(13, '0'));
								SaveDistrict(command2, districtId, r[1], r[2], regionId);
								districtCodes.Add(districtId);
							}
							long settlementId = GetSettlementId(record[0]);
							SaveSettlement(command, settlementId, record[1], record[2], districtId);
							settlementCodes.Add(settlementId);
						}

						command.Parameters.Clear();
						command.CommandText =
							"insert into street (id, text, type, settlement_id, post_index) values (@id, @text, @type, @settlementId, @postIndex)";
						command.Parameters.Add("id", FbDbType.BigInt);
						command.Parameters.Add("text", FbDbType.VarChar);
						command.Parameters.Add("type", FbDbType.VarChar);
						command.Parameters.Add("settlementId", FbDbType.BigInt);
						command.Parameters.Add("postIndex", FbDbType.VarChar);
						command.Prepare();

						// Streets are saved only when their settlement id (first 11 characters
						// plus 00) was inserted above.
						foreach (var record in streets)
						{
							long streetId = GetStreetId(record[0]);
							long settlementId = GetSettlementId(record[0]);
							if (settlementCodes.Contains(settlementId))
								SaveStreet(command, streetId, record[1], record[2], record[3], settlementId);
						}

						// Nothing is committed until every level is inserted, so a failure rolls
						// back the whole temporary database.
						transaction.Commit();
					}
				}
				// Releases the pooled connection's hold on the temporary file so it can be moved.
				FbConnection.ClearPool(connection);
			}

			// Replaces the live database with the rebuilt file.
			File.Delete(dbPath);
			File.Move(tmpDbPath, dbPath);
		}

		#region memb

		/// <summary>
		/// Ids keep a code prefix and pad with zeros to 13 digits: code 1234567890100 gives region
		/// 1200000000000 and district 1234500000000.
		/// </summary>
		private static long GetRegionId(string code)
		{
			return Convert.ToInt64(string.Format("{0}00000000000", code.Substring(0, 2)));
		}

		private static long GetDistrictId(string code)
		{
			return Convert.ToInt64(string.Format("{0}00000000", code.Substring(0, 5)));
		}

		private static long GetSettlementId(string code)
		{
			// Keeps 11 characters; for 1234567890100 the result is 1234567890100 again, which is
			// also what GetSettlementId yields on a 17-character street code starting with those
			// 11.
			return Convert.ToInt64(string.Format("{0}00", code.Substring(0, 11)));
		}

		private static long GetStreetId(string code)
		{
			// For street code 12345678901222200 this yields 12345678901222200, dropping the last
			// two characters and appending 00.
			return Convert.ToInt64(string.Format("{0}00", code.Substring(0, 15)));
		}

		/// <summary>
		/// The Save helpers fill the named parameters of an already prepared command and run it;
		/// parameter names must match those added in UpdateKladr.
		/// </summary>
		private static void SaveRegion(FbCommand command, long regionId, string text, string type)
		{
			command.Parameters["id"].Value = regionId;
			command.Parameters["text"].Value = text;
			command.Parameters["type"].Value = type;
			command.ExecuteNonQuery();
		}

		private static void SaveDistrict(FbCommand command, long districtId, string text, string type, long regionId)
		{
			command.Parameters["id"].Value = districtId;
			command.Parameters["text"].Value = text;
			command.Parameters["type"].Value = type;
			command.Parameters["regionId"].Value = regionId;
			command.ExecuteNonQuery();
		}

		private static void SaveSettlement(FbCommand command, long settlementId, string text, string type, long districtId)
		{
			command.Parameters["id"].Value = settlementId;
			command.Parameters["text"].Value = text;
			command.Parameters["type"].Value = type;
			command.Parameters["districtId"].Value = districtId;
			command.ExecuteNonQuery();
		}

		private static void SaveStreet(FbCommand command, long streetId, string text, string type, string postIndex,
		                               long settlementId)
		{
			command.Parameters["id"].Value = streetId;
			command.Parameters["text"].Value = text;
			command.Parameters["type"].Value = type;
			command.Parameters["settlementId"].Value = settlementId;
			command.Parameters["postIndex"].Value = postIndex;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies only the schema of the database at connectionString into a new temporary file and
		/// returns that file's path; the backup file is deleted afterwards.
		/// </summary>
		private string RecreateKladrDb()
		{
			var backupFile = new FbBackupFile(Path.GetTempFileName(), 0xFFFF);
			var backup = new FbBackup
			             	{
			             		ConnectionString = connectionString,
			             		Options =
			             			FbBackupFlags.MetaDataOnly
			             			| FbBackupFlags.NonTransportable,
			             		Verbose = true
			             	};
			backup.ServiceOutput += backup_ServiceOutput;
			backup.BackupFiles.Add(backupFile);
			backup.Execute();
			
			var restore = new FbRestore();
			// GetTempFileName has already created the target file, so the restore must be allowed
			// to overwrite it.
			restore.Options |= FbRestoreFlags.Replace;
			var tmpFileName = Path.GetTempFileName();
			restore.ConnectionString =
				string.Format("ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;",
				              tmpFileName);
			restore.Verbose = true;
			restore.ServiceOutput += backup_ServiceOutput;
			restore.BackupFiles.Add(new FbBackupFile(backupFile.BackupFile, 0));
			restore.Execute();
			
			File.Delete(backupFile.BackupFile);
			
			return tmpFileName;
		}

		/// <summary>
		/// Attached to both services so verbose output is consumed and discarded.
		/// </summary>
		private static void backup_ServiceOutput(object sender, ServiceOutputEventArgs e)
		{
		}

		/// <summary>
		/// Returns the last num characters; callers ensure the string is at least that long.
		/// </summary>
		private static string Last(string str, int num)
		{
			return str.Substring(str.Length - num);
		}

		private static bool LastNZero(string str, int num)
		{
			string tmp = Last(str, num);
			// True when every one of the last num characters is '0'.
			return tmp.All(t => t == '0');
		}

		#endregion
	}
}
