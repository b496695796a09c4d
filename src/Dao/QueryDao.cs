/*
 * Runs free-text HQL from the query designer and returns the rows as a table of strings. The
 * select list is split into columns with optional quoted captions, and the captions are removed
 * from the query. Dates written as #d.m.yyyy# become positional parameters. The query runs on a
 * separate session factory built lazily from the injected factory's settings. Rows are read until
 * a limit is reached or the caller's stop flag is set, and progress, errors and the table are
 * reported through a TaskAsyncResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.QueryDesigner;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Hql.Classic;
using DB.Objects;
using DB.Services.Interfaces;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Engine;
using Spring.Data.Common;

namespace DB.Dao
{
    public class QueryDao : IQueryDao
    {
        public static class SimpleQuerySplitter
        {
            /// <summary>
            /// Returns null unless the trimmed query matches select ... from, with select in
            /// lowercase. The greedy match runs up to the last from, so a subquery's from stays in
            /// the captured list.
            /// </summary>
            public static IDictionary<string, string> Parse(string query)
            {
                var r = new Regex(@"^select (?<tt>.*) from .*", RegexOptions.Multiline | RegexOptions.Singleline);
                Match m = r.Match(query.Trim());
                if (!m.Success)
                    return null;
                return parse(m.Result("${tt}"));
            }

            /// <summary>
            /// Commas end an item only outside the caption part and outside parentheses, so a
            /// function call with several arguments stays one column. Duplicate keys make Add throw.
            /// </summary>
            private static IDictionary<string, string> parse(string query)
            {
                var result = new Dictionary<string, string>();

                var key = string.Empty;
                var value = string.Empty;

                // Text before a double quote builds the key. From the quote up to the next comma,
                // all text, quotes included, builds the value. Example: a, count(b, c) "Total"
                // gives key a with an empty value, and key  count(b, c)  (with its spaces) with
                // the value "Total" in quotes.
                var getKey = true;
                var depth = 0;

                var queryEnum = query.GetEnumerator();
                queryEnum.Reset();
                while (queryEnum.MoveNext())
                {
                    var char1 = queryEnum.Current;

                    if (getKey)
                    {
                        if (char1 == '\"')
                        {
                            getKey = false;
                            value += char1;
                        }
                        else if (char1 == ',' && depth == 0)
                        {
                            result.Add(key, string.Empty);
                            key = string.Empty;
                            value = string.Empty;
                        }
                        else
                        {
                            depth += char1 == '(' ? 1 : char1 == ')' ? -1 : 0;
                            key += char1;
                        }
                    }
                    else
                    {
                        if (char1 == ',')
                        {
                            getKey = true;
                            result.Add(key, value);
                            key = string.Empty;
                            value = string.Empty;
                        }
                        else
                        {
                            value += char1;
                        }
                    }
                }
                // The last item has no trailing comma, so it is added after the loop.
                result.Add(key, value);
                return result;
            }
        }

        private ISessionFactory localSessionFactory;

        private IDictionary<Type, Func<object, string>> typeToString;
        public ISessionFactoryImplementor SessionFactory { protected get; set; }

        public IDbProvider DbProvider { private get; set; }

        public IQueryDesignerService QueryDesignerService { private get; set; }

        public IStringService StringService { private get; set; }

        private ISessionFactory LocalSessionFactory
        {
            get
            {
                if (localSessionFactory == null)
                    InitLocalSessionFactory();
                return localSessionFactory;
            }
        }

        #region IQueryDao Members

        public DataTable StartQuery(string query)
        {
            bool needStop = false;
            return InnerStartQueryAsync(query, null, ref needStop);
        }

        /// <summary>
        /// needStop refers to the caller's variable and is read after each row, so setting it ends
        /// the read early.
        /// </summary>
        public void StartQueryAsync(string query, TaskAsyncResult result, ref bool needStop)
        {
            InnerStartQueryAsync(query, result, ref needStop);
        }

        #endregion

        /// <summary>
        /// Returns column names in select order: the caption with quotes and spaces trimmed, or
        /// else the raw expression with its spaces. It also rewrites query without the captions.
        /// Example: select a, b "Name" from X gives columns a and Name, and the query becomes
        /// select a, b from X. A query the splitter rejects gives no columns and is left unchanged.
        /// </summary>
        private static IList<string> parseSelectCols(ref String query)
        {
            var result = new List<string>();
            var tmp = SimpleQuerySplitter.Parse(query);
            if (tmp != null)
            {
                var queryBegin = query.IndexOf(" from ");
                var selectPart = query.Substring(0, queryBegin);
                var fromPart = query.Substring(queryBegin);
                foreach (var items in tmp)
                {
                    selectPart = selectPart.Replace(items.Key.TrimStart() + items.Value.TrimEnd(), items.Key.Trim());
                }
                query = selectPart + fromPart;
                return tmp.Select(t =>
                {
                    string value = t.Value.Trim(new[] { ' ', '"' });
                    return value == string.Empty ? t.Key : value;
                }).ToList();
            }
            return result;
        }

        /// <summary>
        /// Replaces each #d.m.yyyy# literal with a ? and returns the dates in order of appearance.
        /// An impossible day or month makes the DateTime constructor throw.
        /// </summary>
        private static IList<object> parseParams(ref string query)
        {
            var result = new List<object>();
            var r = new Regex(@"#\d{1,2}\.\d{1,2}.\d{4}#", RegexOptions.Singleline);
            query = r.Replace(query, (match) =>
            {
                string s = match.Value.Trim(new[] { '#' });
                var parts = s.Split(new[] { '.' });
                var dateTime = new DateTime(Convert.ToInt32(parts[2]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[0]));
                result.Add(dateTime);
                return "?";
            });
            return result;
        }

        /// <summary>
        /// Without a caller's result object an EmptyTaskAsyncResult is used instead, and Error and
        /// FinalResult are then not set.
        /// </summary>
        private DataTable InnerStartQueryAsync(string query, TaskAsyncResult result, ref bool needStop)
        {
            string origQuery = query;
            IList<string> cols = parseSelectCols(ref query);
            int colsCnt = cols.Count;
            DataTable dt = new DataTable();
            // With no columns, a one-cell message table is returned before progress starts.
            if (colsCnt == 0)
            {
                dt.Columns.Add("Ошибка");
                dt.Rows.Add("Не заданы поля для показа");
                if (result != null) result.FinalResult = dt;
                return dt;
            }

            IList<object> paramz = parseParams(ref query);

            foreach (string s in cols)
                dt.Columns.Add(s,typeof(String));

            result = result ?? new EmptyTaskAsyncResult { Progress = new EmptyProgress() };
            result.Progress.Start();
            using (var session = LocalSessionFactory.OpenSession())
            {
                try
                {
                    // Dates are bound by position in the order they were found, which matches the
                    // ? marks left by parseParams.
                    var q = session.CreateQuery(query);

                    for (int i = 0; i < paramz.Count; i++)
                    {
                        q.SetParameter(i, paramz[i]);
                    }
                    
                    var queryResult = q.Enumerable();
                    int cntr = 0;
                    // With one selected column HQL yields single objects; with several it yields
                    // object arrays. That is why there are two loops.
                    if (colsCnt == 1)
                    {
                        foreach (object o in queryResult)
                        {
                            dt.Rows.Add(ObjToString(o));
                            cntr++;
                            // Percent receives the running row count, not a share of a total.
                            result.Percent = cntr;
                            if (cntr >= Utils.QueryDesignerMaxResults || needStop)
                                break;
                        }
                    }
                    else
                    {
                        foreach (object[] objarr in queryResult)
                        {
                            dt.Rows.Add(objarr.Select(o =>ObjToString(o)).Cast<object>().ToArray());
                            cntr++;
                            result.Percent = cntr;
                            if (cntr >= Utils.QueryDesignerMaxResults || needStop)
                                break;
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    // The message uses the query as the user wrote it. The exception is rethrown
                    // after finally has stored the partial table.
                    if (!(result is EmptyTaskAsyncResult)) result.Error = string.Format("Запрос: {0}\r\n{1}", origQuery, ex);
                    throw;
                }
                finally
                {
                    if (!(result is EmptyTaskAsyncResult)) result.FinalResult = dt;
                }
            }

            // Progress is finished only on success.
            result.Progress.Finish();
            return dt;
        }

        private IDictionary<Type,Func<object,string>> TypeToString
        {
            get
            {
                if(typeToString == null) 
                    typeToString = new Dictionary<Type, Func<object, string>>{
                      { typeof(MarkValue),(o) => ((MarkValue)o).ToStringValue()}
                    };
                return typeToString;
            }
        }

        /// <summary>
        /// Null becomes an empty string. A converter registered for the exact runtime type wins;
        /// any other value goes through StringService.
        /// </summary>
        private string ObjToString(object obj)
        {
            if (obj == null) return string.Empty;
            Type type = obj.GetType();
            if (TypeToString.ContainsKey(type))
               return TypeToString[type](obj);
            return StringService.ToString(obj);
        }

        /// <summary>
        /// Hands the designer service to the classic path parser through a static property. Copies
        /// the connection string, provider, dialect and driver types from the injected factory, and
        /// maps the entity assembly. Each schema class name becomes an import for its second alias,
        /// so a class with fewer than two aliases makes First throw.
        /// </summary>
        void InitLocalSessionFactory()
        {
            DB.Hql.Classic.PathExpressionParser.QueryDesignerService = QueryDesignerService;

            var nhConfig = new Configuration();
            nhConfig.Properties["connection.connection_string"] = DbProvider.ConnectionString;
            nhConfig.Properties["connection.provider"] = SessionFactory.ConnectionProvider.GetType().FullName;
            nhConfig.Properties["dialect"] = SessionFactory.Dialect.GetType().FullName;
            nhConfig.Properties["connection.driver_class"] = SessionFactory.ConnectionProvider.Driver.GetType().FullName;

            nhConfig.AddAssembly(Assembly.GetAssembly(typeof(Ou)));

            foreach (ClassMetadata cm in QueryDesignerService.GetClassSchema().Classes)
                nhConfig.Imports[cm.Name] = cm.Aliases.Skip(1).First();

            nhConfig.Properties["query.factory_class"] =
                typeof(ClassicQueryTranslatorFactory).AssemblyQualifiedName;

            localSessionFactory = nhConfig.BuildSessionFactory();
        }
    }
}
