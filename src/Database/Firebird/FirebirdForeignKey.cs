using System.Collections.Generic;

namespace DB.Database.Firebird
{
    /// <summary>
    /// Внешний ключ Firebird, прочитанный из системных таблиц; умеет себя удалить и создать заново
    /// с теми же полями и правилами ON UPDATE / ON DELETE.
    /// </summary>
    public class FirebirdForeignKey : IForeignKey
    {
        private readonly IList<string> ownFields;
        private readonly IList<string> foreignFields;
        private readonly string updateRule;
        private readonly string deleteRule;

        /// <summary>
        /// ownFields and foreignFields are in key order; the rules are as Firebird stores them in
        /// RDB$REF_CONSTRAINTS (RESTRICT, NO ACTION, CASCADE, SET NULL, SET DEFAULT). RESTRICT is what
        /// Firebird stores for a key declared without the rule; the DDL has no such word, so it is
        /// written back as NO ACTION, the rule it stands for.
        /// </summary>
        public FirebirdForeignKey(string name, string ownTable, IList<string> ownFields, string foreignTable,
                                  IList<string> foreignFields, string updateRule, string deleteRule)
        {
            Name = name;
            OwnTable = ownTable;
            ForeignTable = foreignTable;
            this.ownFields = ownFields;
            this.foreignFields = foreignFields;
            this.updateRule = DdlRule(updateRule);
            this.deleteRule = DdlRule(deleteRule);
        }

        public string OwnTable { get; private set; }

        public string ForeignTable { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// For a key over several fields, the fields are listed in key order, separated by ", ".
        /// </summary>
        public string OwnField
        {
            get { return string.Join(", ", ownFields); }
        }

        /// <summary>
        /// Names are quoted, so they match the stored names exactly, whatever their case.
        /// </summary>
        public string CreateStatement
        {
            get
            {
                return string.Format("ALTER TABLE {0} ADD CONSTRAINT {1} FOREIGN KEY ({2}) REFERENCES {3} ({4}) ON UPDATE {5} ON DELETE {6}",
                                     Quote(OwnTable), Quote(Name), QuoteList(ownFields), Quote(ForeignTable),
                                     QuoteList(foreignFields), updateRule, deleteRule);
            }
        }

        public string DropStatement
        {
            get { return string.Format("ALTER TABLE {0} DROP CONSTRAINT {1}", Quote(OwnTable), Quote(Name)); }
        }

        private static string DdlRule(string rule)
        {
            return rule == "RESTRICT" ? "NO ACTION" : rule;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string QuoteList(IEnumerable<string> names)
        {
            var quoted = new List<string>();
            foreach (var name in names)
                quoted.Add(Quote(name));
            return string.Join(", ", quoted);
        }
    }
}
