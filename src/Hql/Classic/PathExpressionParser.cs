using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Contracts.QueryDesigner;
using NHibernate.Type;

namespace DB.Hql.Classic
{
    /// <summary>
    /// Rewrites the names of a designer query: class names of the from clauses (a designer class
    /// name or alias becomes the mapped entity name) and property paths that start with an alias
    /// (each designer property name becomes the mapped property name). Tokens are collected first,
    /// as the select clause comes before the from clause that declares its aliases.
    /// </summary>
    public class PathExpressionParser : IParser
    {
        // Words that may follow a class or join path in a from clause and so are never its alias.
        private static readonly HashSet<string> keywords = new HashSet<string>
        {
            "as", "in", "class", "join", "left", "right", "inner", "outer", "full", "fetch", "with",
            "where", "group", "order", "having", "select", "from", "union", "elements"
        };

        // Words that end a from clause.
        private static readonly HashSet<string> fromClauseEnds = new HashSet<string>
        {
            "where", "group", "order", "having", "with", "union", ")"
        };

        private static readonly Regex nameRegex = new Regex(@"^[\p{L}_$][\w$]*(?:\.[\w$]+)*$");

        /// <summary>
        /// Gives the designer's class names; set before the first query is translated.
        /// </summary>
        public static IQueryDesignerService QueryDesignerService { get; set; }

        private readonly List<string> tokens = new List<string>();

        public void Token(string token, QueryTranslator q)
        {
            tokens.Add(token);
        }

        public void Start(QueryTranslator q)
        {
            tokens.Clear();
        }

        public void End(QueryTranslator q)
        {
            // Positions of the tokens that are not white space.
            var words = Enumerable.Range(0, tokens.Count).Where(i => tokens[i].Trim().Length > 0).ToList();

            DeclareAliases(words, GetClassNames(), q);

            foreach (int i in words)
            {
                if (nameRegex.IsMatch(tokens[i]) && tokens[i].Contains("."))
                {
                    IType type;
                    tokens[i] = RewritePath(tokens[i], q, out type);
                }
            }
            q.TranslatedQueryString = string.Concat(tokens);
        }

        /// <summary>
        /// Each designer class name and alias, with the mapped class (second alias) it stands for,
        /// as QueryDao imports them.
        /// </summary>
        public static IDictionary<string, string> GetClassNames()
        {
            var result = new Dictionary<string, string>();
            if (QueryDesignerService == null)
                return result;
            foreach (ClassMetadata cm in QueryDesignerService.GetClassSchema().Classes)
            {
                string mappedClass = cm.Aliases.Skip(1).First();
                foreach (string name in new[] { cm.Name }.Concat(cm.Aliases))
                {
                    if (!string.IsNullOrEmpty(name) && !result.ContainsKey(name))
                        result.Add(name, mappedClass);
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the from clauses: "from X x", ", X x", "x in class X", "join x.Path y" (with an
        /// optional "as"), rewriting their class names and paths and noting each alias' type.
        /// </summary>
        private void DeclareAliases(IList<int> words, IDictionary<string, string> classNames, QueryTranslator q)
        {
            bool inFrom = false;
            for (int k = 0; k < words.Count; k++)
            {
                string word = Lower(words, k);
                if (word == "from" || word == "join" || (inFrom && word == ","))
                {
                    inFrom = true;
                    k = DeclareAlias(words, word == "join" && Lower(words, k + 1) == "fetch" ? k + 2 : k + 1, classNames, q);
                }
                else if (fromClauseEnds.Contains(word))
                    inFrom = false;
            }
        }

        /// <summary>
        /// Reads one class or join path declaration starting at word k; returns the last word read.
        /// </summary>
        private int DeclareAlias(IList<int> words, int k, IDictionary<string, string> classNames, QueryTranslator q)
        {
            string alias = null;
            int last;
            if (Lower(words, k + 1) == "in" && Lower(words, k + 2) == "class")
            {
                alias = Word(words, k);
                k += 3;
                last = k;
            }
            else
            {
                alias = AliasAfter(words, k, out last);
            }

            string name = Word(words, k);
            if (name == null || !nameRegex.IsMatch(name))
                return k - 1;

            IType type;
            if (q.Aliases.ContainsKey(name.Split('.')[0]))
            {
                tokens[words[k]] = RewritePath(name, q, out type);
                if (type != null)
                    type = q.GetJoinedType(type);
            }
            else
            {
                string mappedClass;
                if (classNames.TryGetValue(name, out mappedClass))
                    tokens[words[k]] = name = q.GetEntityName(mappedClass) ?? mappedClass;
                type = q.GetEntityType(name);
            }

            if (alias != null && type != null)
                q.Aliases[alias] = type;
            return last;
        }

        /// <summary>
        /// The alias after the class or path at word k ("as" is optional), or null.
        /// </summary>
        private string AliasAfter(IList<int> words, int k, out int last)
        {
            int next = Lower(words, k + 1) == "as" ? k + 2 : k + 1;
            string alias = Word(words, next);
            if (alias != null && nameRegex.IsMatch(alias) && !alias.Contains(".") && !keywords.Contains(alias.ToLowerInvariant()))
            {
                last = next;
                return alias;
            }
            last = k;
            return null;
        }

        /// <summary>
        /// Rewrites the property names of a path that starts with an alias, up to the first name
        /// that is not found; the type reached is returned (null if a name was not found).
        /// </summary>
        private static string RewritePath(string path, QueryTranslator q, out IType type)
        {
            var names = path.Split('.');
            q.Aliases.TryGetValue(names[0], out type);
            for (int i = 1; i < names.Length && type != null; i++)
            {
                string propertyName;
                type = q.GetPropertyType(type, names[i], out propertyName);
                if (type != null)
                    names[i] = propertyName;
            }
            return string.Join(".", names);
        }

        private string Word(IList<int> words, int k)
        {
            return k < words.Count ? tokens[words[k]] : null;
        }

        private string Lower(IList<int> words, int k)
        {
            return k < words.Count ? tokens[words[k]].ToLowerInvariant() : null;
        }
    }
}
