/*
 * Declares export script generation for application server ids and export table naming.
 */
using System.Collections.Generic;

namespace DB.Extract
{
	public interface IExtractLogic
	{
		IEnumerable<string> ScriptExp(IEnumerable<long> appServerId);
		string ExportTableName(string table);
	}
}
