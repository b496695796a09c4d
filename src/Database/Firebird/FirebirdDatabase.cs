using System;
using System.Collections.Generic;
using System.Data;
using Spring.Data.Common;

namespace DB.Database.Firebird
{
    /// <summary>
    /// IDatabase for Firebird: generators as sequences, metadata read from the RDB$ system tables.
    /// Connections for the calls without a transaction come from DbProvider.
    /// </summary>
    public class FirebirdDatabase : IDatabase
    {
        /// <summary>
        /// Export tables are named EXP_ followed by the name of the table they copy.
        /// </summary>
        public const string ExportPrefix = "EXP_";

        public IDbProvider DbProvider { private get; set; }

        public string Prefix
        {
            get { return ExportPrefix; }
        }

        /// <summary>
        /// FirebirdClient takes named parameters as @name.
        /// </summary>
        public string ParameterPrefix
        {
            get { return "@"; }
        }

        /// <summary>
        /// Each evaluation of the expression advances the generator by one.
        /// </summary>
        public string GetNextSequenceExpression(string sequenceName)
        {
            return string.Format("GEN_ID({0}, 1)", sequenceName);
        }

        public long GetNextSequenceValue(string sequence)
        {
            using (var connection = DbProvider.CreateConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = string.Format("select {0} from RDB$DATABASE", GetNextSequenceExpression(sequence));
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// The field is NOT NULL when either the field itself or its domain says so. Unquoted
        /// names are stored in upper case, so the names are compared upper-cased.
        /// </summary>
        public bool IsNullable(string table, string field)
        {
            using (var connection = DbProvider.CreateConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText =
                        @"select coalesce(rf.RDB$NULL_FLAG, 0) + coalesce(f.RDB$NULL_FLAG, 0)
                          from RDB$RELATION_FIELDS rf
                               join RDB$FIELDS f on f.RDB$FIELD_NAME = rf.RDB$FIELD_SOURCE
                          where rf.RDB$RELATION_NAME = @tableName and rf.RDB$FIELD_NAME = @fieldName";
                    AddParameter(command, "tableName", table.ToUpperInvariant());
                    AddParameter(command, "fieldName", field.ToUpperInvariant());
                    var notNull = command.ExecuteScalar();
                    if (notNull == null)
                        throw new ArgumentException(string.Format("Поле {0}.{1} не найдено", table, field));
                    return Convert.ToInt32(notNull) == 0;
                }
            }
        }

        public IList<IForeignKey> GetForeignKeys()
        {
            using (var connection = DbProvider.CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var keys = GetForeignKeys(transaction);
                    transaction.Commit();
                    return keys;
                }
            }
        }

        IList<IForeignKey> IDatabase.GetForeignKeys(IDbTransaction transaction)
        {
            return GetForeignKeys(transaction);
        }

        /// <summary>
        /// Every foreign key of the database the transaction belongs to, read through that
        /// transaction. Own and referenced fields are paired by their position in the two indices.
        /// </summary>
        public static IList<IForeignKey> GetForeignKeys(IDbTransaction transaction)
        {
            var keys = new List<IForeignKey>();
            using (var command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText =
                    @"select fk.RDB$CONSTRAINT_NAME, fk.RDB$RELATION_NAME, fs.RDB$FIELD_NAME,
                             uq.RDB$RELATION_NAME, us.RDB$FIELD_NAME, ref.RDB$UPDATE_RULE, ref.RDB$DELETE_RULE
                      from RDB$RELATION_CONSTRAINTS fk
                           join RDB$REF_CONSTRAINTS ref on ref.RDB$CONSTRAINT_NAME = fk.RDB$CONSTRAINT_NAME
                           join RDB$RELATION_CONSTRAINTS uq on uq.RDB$CONSTRAINT_NAME = ref.RDB$CONST_NAME_UQ
                           join RDB$INDEX_SEGMENTS fs on fs.RDB$INDEX_NAME = fk.RDB$INDEX_NAME
                           join RDB$INDEX_SEGMENTS us on us.RDB$INDEX_NAME = uq.RDB$INDEX_NAME
                                                     and us.RDB$FIELD_POSITION = fs.RDB$FIELD_POSITION
                      where fk.RDB$CONSTRAINT_TYPE = 'FOREIGN KEY'
                      order by fk.RDB$CONSTRAINT_NAME, fs.RDB$FIELD_POSITION";

                // A key over several fields comes as several consecutive rows, one per field.
                string name = null, ownTable = null, foreignTable = null, updateRule = null, deleteRule = null;
                List<string> ownFields = null, foreignFields = null;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var rowName = Trimmed(reader, 0);
                        if (rowName != name)
                        {
                            if (name != null)
                                keys.Add(new FirebirdForeignKey(name, ownTable, ownFields, foreignTable, foreignFields, updateRule, deleteRule));
                            name = rowName;
                            ownTable = Trimmed(reader, 1);
                            foreignTable = Trimmed(reader, 3);
                            updateRule = Trimmed(reader, 5);
                            deleteRule = Trimmed(reader, 6);
                            ownFields = new List<string>();
                            foreignFields = new List<string>();
                        }
                        ownFields.Add(Trimmed(reader, 2));
                        foreignFields.Add(Trimmed(reader, 4));
                    }
                }
                if (name != null)
                    keys.Add(new FirebirdForeignKey(name, ownTable, ownFields, foreignTable, foreignFields, updateRule, deleteRule));
            }
            return keys;
        }

        /// <summary>
        /// System table names are CHAR columns padded with spaces.
        /// </summary>
        private static string Trimmed(IDataRecord record, int i)
        {
            return record.GetString(i).TrimEnd();
        }

        private static void AddParameter(IDbCommand command, string name, object value)
        {
            var p = command.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            command.Parameters.Add(p);
        }
    }
}
