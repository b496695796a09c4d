using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using DB.Dao.Kladr;
using DB.Database.Firebird;
using DB.Extract;
using DB.Objects;
using DB.Services.Impl;
using FirebirdSql.Data.FirebirdClient;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Engine;
using NHibernate.Tool.hbm2ddl;
using Spring.Data.Common;

namespace DB
{
    /// <summary>
    /// Composition root: opens an embedded Firebird database (creating it with its schema when the
    /// file is missing), builds the session factory from the embedded mappings, creates the DAOs,
    /// report generators, services, extractor and query designer, and sets on each of them every
    /// settable property whose type it holds.
    /// </summary>
    public class Container : IDisposable
    {
        public const string ConnectionStringFormat =
            "ServerType=1;Dialect=3;Database={0}; User=SYSDBA;Password=masterkey;CHARSET=WIN1251;";

        private static readonly string[] ComponentNamespaces =
            { "DB.Dao", "DB.Reports", "DB.Reports2009", "DB.Services.Impl", "DB.Extract", "DB.Database.Firebird" };

        private readonly List<object> components = new List<object>();

        public Container(string databaseFile)
        {
            // The data is stored in WIN1251; the KLADR files are read in 866.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var connectionString = string.Format(ConnectionStringFormat, databaseFile);
            var isNew = !File.Exists(databaseFile);
            if (isNew)
                FbConnection.CreateDatabase(connectionString);

            Configuration = new Configuration();
            Configuration.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof (FirebirdDialect).AssemblyQualifiedName);
            Configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof (FirebirdClientDriver).AssemblyQualifiedName);
            Configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionString, connectionString);
            Configuration.SetProperty(NHibernate.Cfg.Environment.CurrentSessionContextClass, "thread_static");
            Configuration.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "auto-quote");
            Configuration.AddAssembly(typeof (StuderObject).Assembly);
            SessionFactory = Configuration.BuildSessionFactory();

            if (isNew)
            {
                new SchemaExport(Configuration).Create(false, true);
                FillEnumDictionaries();
                CreateExportTables(connectionString);
            }

            components.Add(SessionFactory);
            components.Add(new DbProvider(FirebirdClientFactory.Instance, connectionString));
            foreach (var type in typeof (StuderObject).Assembly.GetTypes().Where(IsComponent).OrderBy(t => t.FullName))
                components.Add(Activator.CreateInstance(type));
            foreach (var component in components)
                Inject(component);
            Get<ReportService>().Generators = components.Where(c => c.GetType().Name.EndsWith("Generator")).ToList();

            // The KLADR addresses live in a database of their own beside the main one.
            var kladrFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(databaseFile)), "kladr.fdb");
            if (!File.Exists(kladrFile))
                KladrDatabase.Create(kladrFile);
            Get<KladrDao>().DbPath = kladrFile;
        }

        public Configuration Configuration { get; private set; }

        public ISessionFactory SessionFactory { get; private set; }

        /// <summary>
        /// The component of type T; a DAO by its interface, a generator or service by its class.
        /// </summary>
        public T Get<T>()
        {
            return components.OfType<T>().OrderBy(c => c.GetType() != typeof (T)).First();
        }

        public void Dispose()
        {
            SessionFactory.Dispose();
        }

        private static bool IsComponent(Type type)
        {
            return type.IsClass && type.IsPublic && !type.IsAbstract && !type.IsGenericTypeDefinition
                   && type.GetConstructor(Type.EmptyTypes) != null
                   && ComponentNamespaces.Any(n => type.Namespace == n || type.Namespace.StartsWith(n + "."))
                   && (type.Name.EndsWith("Dao") || type.Name.EndsWith("Generator") || type.Name.EndsWith("Service")
                       || type.Name.EndsWith("Factory") || type.Namespace == "DB.Extract" || type.Namespace == "DB.Database.Firebird");
        }

        /// <summary>
        /// A property gets the one component of its exact type, else the only one assignable to it.
        /// </summary>
        private void Inject(object component)
        {
            foreach (var property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetSetMethod() == null || property.GetIndexParameters().Length > 0)
                    continue;
                var candidates = components.Where(c => c != component && property.PropertyType.IsInstanceOfType(c)).ToList();
                var exact = candidates.Where(c => c.GetType() == property.PropertyType).ToList();
                if (exact.Count == 1)
                    property.SetValue(component, exact[0]);
                else if (candidates.Count == 1)
                    property.SetValue(component, candidates[0]);
            }
        }

        /// <summary>
        /// One row per enum value in each …Ex dictionary table: the value as key, the text and other
        /// columns its row in Dictionaries.xml gives (the row keyed by any of the value's member
        /// names), else the member's Russian name as text where it has one, else its name; then the
        /// fixed Job rows of that file, with the id generator started past them.
        /// </summary>
        private void FillEnumDictionaries()
        {
            XElement data;
            using (var stream = typeof (Container).Assembly.GetManifestResourceStream("DB.Dictionaries.xml"))
                data = XElement.Load(stream);
            void Set(object item, XElement row)
            {
                foreach (var attribute in row.Attributes().Where(a => a.Name != "Key" && a.Name != "Id"))
                {
                    var property = item.GetType().GetProperty(attribute.Name.LocalName);
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, type.IsEnum ? Enum.Parse(type, attribute.Value) : Convert.ChangeType(attribute.Value, type));
                }
            }
            using (var session = SessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                foreach (var exType in typeof (BaseDtoDictionaryItem).Assembly.GetTypes().Where(IsEnumDictionary))
                {
                    var enumType = exType.BaseType.GetGenericArguments()[0];
                    var keys = new HashSet<object>();
                    foreach (var field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        var key = field.GetValue(null);
                        if (!keys.Add(key))
                            continue;
                        var item = (BaseDtoDictionaryItem) Activator.CreateInstance(exType);
                        exType.GetProperty("Key").SetValue(item, key);
                        var names = field.GetCustomAttribute<RussianNamesAttribute>();
                        item.Text = names != null ? names.Name : field.Name;
                        var row = data.Elements(exType.Name).FirstOrDefault(
                            r => Enum.TryParse(enumType, (string) r.Attribute("Key"), out var value) && value.Equals(key));
                        if (row != null)
                            Set(item, row);
                        session.Save(item);
                    }
                }
                foreach (var row in data.Elements("Job"))
                {
                    var job = new Job();
                    Set(job, row);
                    session.Save(job, (long) row.Attribute("Id"));
                }
                session.CreateSQLQuery("select gen_id(HIBERNATE_SEQUENCE, :step) from RDB$DATABASE")
                    .SetParameter("step", data.Elements("Job").Max(r => (long) r.Attribute("Id"))).UniqueResult();
                transaction.Commit();
            }
        }

        /// <summary>
        /// The extractor fills EXP_ tables with the rows of the exported servers: one per dynamic
        /// table, with the same columns in the same order, emptied on commit.
        /// </summary>
        private static void CreateExportTables(string connectionString)
        {
            using (var connection = new FbConnection(connectionString))
            {
                connection.Open();
                foreach (var table in ExtractLogic.DynamicTableNames)
                {
                    var columns = new List<string>();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "select trim(RDB$FIELD_NAME), trim(RDB$FIELD_SOURCE) from RDB$RELATION_FIELDS " +
                                              "where RDB$RELATION_NAME = @table order by RDB$FIELD_POSITION";
                        command.Parameters.AddWithValue("@table", table);
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                                columns.Add(string.Format("\"{0}\" {1}", reader.GetString(0), reader.GetString(1)));
                    }
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format("create global temporary table {0} ({1}) on commit delete rows",
                                                            ExtractLogic.ExportTableName(FirebirdDatabase.ExportPrefix, table), string.Join(", ", columns));
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static bool IsEnumDictionary(Type type)
        {
            return type.BaseType != null && type.BaseType.IsGenericType
                   && type.BaseType.GetGenericTypeDefinition() == typeof (DtoEnumDictionaryItem<>);
        }
    }
}
