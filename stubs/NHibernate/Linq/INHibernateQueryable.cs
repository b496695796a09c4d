// Stand-in for NHibernate.Linq 1.0's INHibernateQueryable<T>: the queryable that session.Linq<T>() returns.
using System.Linq;

namespace NHibernate.Linq
{
    public interface INHibernateQueryable<T> : IQueryable<T>
    {
    }
}
