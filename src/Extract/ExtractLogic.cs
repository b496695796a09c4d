using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DB.Extract
{
    /// <summary>
    /// Which tables a new database gets and how: the dictionaries (the STN names) are copied whole,
    /// the dynamic tables are copied from their export tables (Prefix + table, with the same
    /// columns), which ScriptExp fills with the rows of the given application servers.
    /// </summary>
    public class ExtractLogic : IExtractLogic
    {
        public string Prefix { get; set; }

        /// <summary>
        /// Every STN value; APPLICATION_SERVER is among them, so the new database knows all servers,
        /// the parents its migration records point at included. D_ROLE_VISIBILITY is no STN name,
        /// but ROLES points at it.
        /// </summary>
        public static readonly IList<string> StaticTableNames =
            typeof(STN).GetFields(BindingFlags.Public | BindingFlags.Static)
                       .Where(f => f.IsLiteral)
                       .Select(f => (string)f.GetRawConstantValue())
                       .Concat(new[] {"D_ROLE_VISIBILITY"})
                       .ToList();

        /// <summary>
        /// Table and the condition its rows are selected by, in fill order: a condition may read
        /// the export tables filled before it ({0} is the prefix, {1} the server id list). The
        /// foreign keys are created again once the rows are in, so every row a copied row points
        /// at must be copied too: the passport, workers, occupations, insurances and addresses are
        /// here because OU, OU_PASSPORT, WORKER and USERS point at them.
        /// </summary>
        private static readonly string[,] dynamicTables =
            {
                {"SECURITY_KEY", "APPLICATION_SERVER_ID in ({1})"},
                {"FLAGS", "APPLICATION_SERVER_ID in ({1})"},
                {"OU", "APPLICATION_SERVER_ID in ({1})"},
                {"OU_PASSPORT", "ID in (select PASSPORT_ID from {0}OU)"},
                {"WORKER", "OU_ID in (select ID from {0}OU)"},
                {"OCCUPATION", "ID in (select PRIMARY_OCCUPATION_ID from {0}WORKER)"},
                {"MEDICAL_INSURANCE", "ID in (select MEDICAL_INSURANCE_ID from {0}WORKER)"},
                {"ADDRESS", "ID in (select ADDRESS_ID from {0}OU_PASSPORT) or ID in (select LIVE_ADDRESS_ID from {0}WORKER) or ID in (select REG_ADDRESS_ID from {0}WORKER)"},
                {"USERS", "APPLICATION_SERVER_ID in ({1})"},
                {"ROLES", "IS_DEFAULT = 1 or APPLICATION_SERVER_ID in ({1})"},
                {"ROLE_PRIVILEGE", "ROLE_ID in (select ID from {0}ROLES)"},
                {"USER_TO_ROLE", "USER_ID in (select ID from {0}USERS)"},
                {"OU_STATUS", "OU_ID in (select ID from {0}OU)"},
                {"OU_PROPERTY", "OU_ID in (select ID from {0}OU)"},
                {"STUDY_PLAN", "OU_ID in (select ID from {0}OU)"},
                {"CABINET_SECURITY", "OU_ID in (select ID from {0}OU)"},
                {"VACANCY", "OU_ID in (select ID from {0}OU)"},
                {"SCHOOL_PREPARATION", "OU_ID in (select ID from {0}OU)"},
                {"SCHOOL_PREPARATION_REPAIR", "SCHOOL_PREPARATION_ID in (select ID from {0}SCHOOL_PREPARATION)"},
            };

        public static readonly IList<string> DynamicTableNames =
            Enumerable.Range(0, dynamicTables.GetLength(0)).Select(i => dynamicTables[i, 0]).ToList();

        /// <summary>
        /// One insert ... select per dynamic table, in DynamicTableNames order. The ids are numbers
        /// written into the text, because the statements are run as they are, without parameters.
        /// </summary>
        public IEnumerable<string> ScriptExp(IEnumerable<long> appServerIds)
        {
            var ids = string.Join(",", appServerIds.Select(id => id.ToString(CultureInfo.InvariantCulture)));
            for (var i = 0; i < dynamicTables.GetLength(0); i++)
            {
                var table = dynamicTables[i, 0];
                var condition = string.Format(dynamicTables[i, 1], Prefix, ids);
                yield return string.Format("insert into {0} select * from {1} where {2}", ExportTableName(table), table, condition);
            }
        }

        public string ExportTableName(string table)
        {
            return Prefix + table;
        }
    }
}
