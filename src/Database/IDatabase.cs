/*
 * Declares database-specific helpers for sequence values and expressions, field nullability,
 * foreign-key listing with or without a transaction, and name and parameter prefixes.
 */
using System.Collections.Generic;
using System.Data;

namespace DB.Database
{
	public interface IDatabase
	{
		long GetNextSequenceValue(string sequence);

		/// <summary>
		/// Допускает ли поле таблицы null?
		/// </summary>
		bool IsNullable(string table, string field);

		IList<IForeignKey> GetForeignKeys();

		IList<IForeignKey> GetForeignKeys(IDbTransaction transaction);

		string Prefix { get;}

		string ParameterPrefix { get; }

		string GetNextSequenceExpression(string sequenceName);
	}
}
