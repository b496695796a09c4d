using System.Collections.Generic;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Hql;
using NHibernate.Hql.Ast.ANTLR;

namespace DB.Hql.Classic
{
    /// <summary>
    /// Query translator factory of the query designer's session factory (query.factory_class): an HQL
    /// string is first rewritten from the designer's class and property names to the mapped ones
    /// (<see cref="QueryTranslator"/>), then compiled by NHibernate's own AST translator.
    /// </summary>
    public class ClassicQueryTranslatorFactory : IQueryTranslatorFactory
    {
        private readonly ASTQueryTranslatorFactory astQueryTranslatorFactory = new ASTQueryTranslatorFactory();

        public IQueryTranslator[] CreateQueryTranslators(IQueryExpression queryExpression, string collectionRole,
            bool shallow, IDictionary<string, IFilter> filters, ISessionFactoryImplementor factory)
        {
            // Only query strings carry the designer's names; other expressions pass through.
            if (queryExpression is StringQueryExpression)
                queryExpression = new StringQueryExpression(new QueryTranslator(queryExpression.Key, factory).Compile());
            return astQueryTranslatorFactory.CreateQueryTranslators(queryExpression, collectionRole, shallow, filters, factory);
        }
    }
}
