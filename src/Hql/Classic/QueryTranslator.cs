using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Contracts.Attributes;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Hql.Util;
using NHibernate.Type;

namespace DB.Hql.Classic
{
    /// <summary>
    /// Rewrites one query written with the query designer's names into HQL with the mapped entity
    /// and property names: splits the query into tokens, hands them to a <see cref="PathExpressionParser"/>
    /// and answers its questions about the mapping.
    /// </summary>
    public class QueryTranslator
    {
        // A quoted literal, a name or dotted path (with the ':' of a named parameter), a run of white
        // space, or any other single character.
        private static readonly Regex tokenRegex =
            new Regex(@"'(?:[^']|'')*'|""[^""]*""|:?[\w$]+(?:\.[\w$]+)*|\s+|.", RegexOptions.Singleline);

        public QueryTranslator(string queryString, ISessionFactoryImplementor factory)
        {
            QueryString = queryString;
            Factory = factory;
            Aliases = new Dictionary<string, IType>();
        }

        /// <summary>
        /// The query as the designer wrote it.
        /// </summary>
        public string QueryString { get; private set; }

        public ISessionFactoryImplementor Factory { get; private set; }

        /// <summary>
        /// The type each alias of the from clauses stands for (an entity, or a component).
        /// </summary>
        public IDictionary<string, IType> Aliases { get; private set; }

        /// <summary>
        /// The query with the mapped names; set by the parser's End.
        /// </summary>
        public string TranslatedQueryString { get; set; }

        /// <summary>
        /// Rewrites <see cref="QueryString"/> and returns the result.
        /// </summary>
        public string Compile()
        {
            IParser parser = new PathExpressionParser();
            parser.Start(this);
            foreach (var token in Tokenize(QueryString))
                parser.Token(token, this);
            parser.End(this);
            return TranslatedQueryString;
        }

        /// <summary>
        /// Splits a query into tokens; joined together they give the query back unchanged.
        /// </summary>
        public static IList<string> Tokenize(string query)
        {
            return tokenRegex.Matches(query).Cast<Match>().Select(m => m.Value).ToList();
        }

        /// <summary>
        /// The name of the entity a class name stands for (looked up the way NHibernate's translator
        /// does, through the factory's imports), or null if no entity is mapped under it.
        /// </summary>
        public string GetEntityName(string className)
        {
            var persister = new SessionFactoryHelper(Factory).FindEntityPersisterUsingImports(className);
            return persister == null ? null : persister.EntityName;
        }

        /// <summary>
        /// The entity type of a class name, or null if no entity is mapped under it.
        /// </summary>
        public IType GetEntityType(string className)
        {
            string entityName = GetEntityName(className);
            return entityName == null ? null : NHibernateUtil.Entity(entityName);
        }

        /// <summary>
        /// What an alias joined over a property of this type stands for: the element of a collection,
        /// else the type itself.
        /// </summary>
        public IType GetJoinedType(IType type)
        {
            var collectionType = type as CollectionType;
            return collectionType == null ? type : collectionType.GetElementType(Factory);
        }

        /// <summary>
        /// Finds the property of an entity or component type that is named <paramref name="name"/>,
        /// or whose Russian name (<see cref="RussianNamesAttribute"/>) is <paramref name="name"/>.
        /// Returns its type and mapped name, or null if there is no such property.
        /// </summary>
        public IType GetPropertyType(IType type, string name, out string propertyName)
        {
            propertyName = null;
            string[] names;
            IType[] types;
            System.Type mappedClass;
            if (type.IsEntityType)
            {
                var metadata = Factory.GetClassMetadata(((EntityType)type).GetAssociatedEntityName(Factory));
                if (metadata == null)
                    return null;
                names = metadata.PropertyNames;
                types = metadata.PropertyTypes;
                if (metadata.HasIdentifierProperty)
                {
                    names = names.Concat(new[] { metadata.IdentifierPropertyName }).ToArray();
                    types = types.Concat(new[] { metadata.IdentifierType }).ToArray();
                }
                mappedClass = metadata.MappedClass;
            }
            else if (type.IsComponentType)
            {
                var componentType = (IAbstractComponentType)type;
                names = componentType.PropertyNames;
                types = componentType.Subtypes;
                mappedClass = type.ReturnedClass;
            }
            else
                return null;

            int index = Array.IndexOf(names, name);
            if (index < 0)
                index = Array.FindIndex(names, n => GetRussianName(mappedClass, n) == name);
            if (index < 0)
                return null;
            propertyName = names[index];
            return types[index];
        }

        private static string GetRussianName(System.Type mappedClass, string propertyName)
        {
            if (mappedClass == null)
                return null;
            var property = mappedClass
                .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(p => p.Name == propertyName);
            if (property == null)
                return null;
            var russianNames = (RussianNamesAttribute)Attribute.GetCustomAttribute(property, typeof(RussianNamesAttribute), true);
            return russianNames == null ? null : russianNames.Name;
        }
    }
}
