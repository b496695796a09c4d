using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Shared data access contract. GetAll can filter by ids or IHasId objects, and Query gives a
    /// LINQ source.
    /// </summary>
    public interface IBaseDao<T>
    {
        IList<T> GetAll();
        IList<T> GetAll(IEnumerable<IHasId> ids);
        IList<T> GetAll(IEnumerable<long> ids);

        T Get(long id);

        T Load(long id);

        void Save(T obj);
        void SaveAll(IEnumerable<T> list);

        void Flush();

        void Delete(T obj);
        void Delete(long objId);
        void DeleteAll(IEnumerable<T> list);

        void LockTable();

        void Migrate(T obj,string tableName,string actionName);

        T Merge(T obj);

        IQueryable<T> Query();

        /// <summary>
        /// Binds a session with an open transaction as the current session, unless one is bound
        /// already; disposing the result commits and closes it.
        /// </summary>
        IDisposable InitializeDbContext();
    }
}
