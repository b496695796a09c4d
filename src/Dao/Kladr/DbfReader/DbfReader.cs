/*
 * Declares a forward cursor over a DBF table opened from a file, read by field position or name.
 * It also declares a struct for the file header's version, date bytes, record count and sizes.
 */
using System;
using System.Data.OleDb;

namespace DB.Dao.Kladr.DbfReader
{
	internal interface IDbfTable : IDisposable
	{
		void Open(string fileName);
		string GetString(int fieldPos);
		string GetString(string fieldName);
		int GetInt(int fieldPos);
		int GetInt(string fieldName);
		bool IsEof();
		bool Next();
		void Close();
	}

	public struct DbfHeader
	{
		public byte Version;
		public byte Year;
		public byte Month;
		public byte Day;
		public uint RecordsCount;
		public ushort HeaderLength;
		public ushort HeaderRecordSize;
	}
}
