/*
 * Gives the concrete DAOs their session handling and generic persistence operations. Every query
 * goes through the session property, which takes the factory's current session. A session must
 * therefore already be bound, for example by InitializeDbContext, before any DAO call. BaseDao<T>
 * layers typed reads, writes and criteria helpers on that session. Save and Delete flush straight
 * away, DeleteAll flushes once after its loop, and SaveAll relies on Save. Table locking and
 * migration records bypass the mapping layer and run raw SQL within the same transaction.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Dialect;
using NHibernate.Linq;
using NHibernate.Metadata;
using NHibernate.Persister.Entity;
using DB.Dao.Interfaces;
using System.Linq;
using NHibernate.Engine;
using NHibernate.Context;
using System;
using DB.Objects;
using Contracts.DTO;

namespace DB.Dao
{
    /// <summary>
    /// Базовый DAO
    /// </summary>
    public class BaseDao
    {
        /// <summary>
        /// Set from outside. The getter is protected, so only derived DAOs read it.
        /// </summary>
        public ISessionFactoryImplementor SessionFactory { protected get; set; }

        protected ISession session
        {
            get
            {
                var session = SessionFactory.GetCurrentSession();
                // Set again on each access. With Commit mode, pending changes are written only on
                // commit or an explicit Flush, not before each query.
                session.FlushMode = FlushMode.Commit;
                return session;
            }
        }

        public void Flush()
        {
            session.Flush();
        }

        /// <summary>
        /// Binds a session with an open transaction as the factory's current session; when one
        /// is bound already, nothing new is opened and disposing the result does nothing.
        /// </summary>
        public IDisposable InitializeDbContext()
        {
            // A nested call gets an empty DbContext, so only the outermost disposal commits and
            // closes the session.
            if (CurrentSessionContext.HasBind(SessionFactory))
                return new DbContext(null, null);
            var newSession = SessionFactory.OpenSession();
            newSession.BeginTransaction();
            CurrentSessionContext.Bind(newSession);
            return new DbContext(SessionFactory, newSession);
        }

        /// <summary>
        /// Commits and closes the session InitializeDbContext bound, and unbinds it.
        /// </summary>
        private class DbContext : IDisposable
        {
            private readonly ISessionFactory factory;
            private readonly ISession boundSession;

            public DbContext(ISessionFactory factory, ISession boundSession)
            {
                this.factory = factory;
                this.boundSession = boundSession;
            }

            public void Dispose()
            {
                if (boundSession == null)
                    return;
                // Unbinding before closing means later GetCurrentSession calls cannot return the
                // closed session. The using block closes the session even if Commit throws. A
                // transaction that is no longer active is skipped rather than committed.
                CurrentSessionContext.Unbind(factory);
                using (boundSession)
                {
                    if (boundSession.GetCurrentTransaction() != null && boundSession.GetCurrentTransaction().IsActive)
                        boundSession.GetCurrentTransaction().Commit();
                }
            }
        }
    }

    /// <summary>
    /// T must expose Id, which Merge and GetAll(objects) read.
    /// </summary>
    public class BaseDao<T> : BaseDao, IBaseDao<T> where T : IHasId
    {
        public virtual IList<T> GetAll()
        {
            return CriteriaList();
        }

        protected INHibernateQueryable<T> linq
        {
            get { return session.Linq<T>(); }
        }

        public virtual void LockTable()
        {
            var dialect = SessionFactory.Dialect;
            // Only Firebird is supported. Other dialects throw before any SQL runs.
            if (!(dialect is FirebirdDialect))
                throw new InvalidOperationException(
                    string.Format("Невозможно установить lock на класс: {0}, поддерживаются блокировки таблиц только для FirebirdDialect", typeof(T)));

            string tableName = GetRootTableName();

            // Selecting the table's own row in rdb$relations "with lock" takes a row lock that
            // lasts until the current transaction ends. The name is upper-cased to match how
            // Firebird stores unquoted names.
            var query = string.Format("select rdb$relation_name from rdb$relations where rdb$relation_name = '{0}' with lock",
                EscapeSqlLiteral(tableName.ToUpper()));
            var list = session.CreateSQLQuery(query).List();
            // No row means the mapped table name was not found, and the method throws.
            if (list.Count != 1)
                throw new InvalidOperationException(string.Format("Не удалось залочить таблицу {0}, таблица не найдена", tableName));
        }

        public T Merge(T obj)
        {
            // An Id of -1 marks a new object: it is saved and the same instance is returned.
            // Otherwise Merge copies its state onto the persistent instance and returns that
            // instance, not obj.
            if (obj.Id == -1)
            {
                session.SaveOrUpdate(obj);
                return obj;
            }
            return (T)session.Merge(obj);
        }

        public IQueryable<T> Query()
        {
            return session.Linq<T>();
        }

        /// <summary>
        /// For joined or union subclass hierarchies this returns the root table, so the lock is
        /// taken on the root.
        /// </summary>
        private string GetRootTableName()
        {
            IClassMetadata metadata = SessionFactory.GetClassMetadata(typeof(T));
            if (metadata is SingleTableEntityPersister)
                return ((SingleTableEntityPersister)(metadata)).TableName;
            if (metadata is JoinedSubclassEntityPersister)
                return ((JoinedSubclassEntityPersister)(metadata)).RootTableName;
            if (metadata is UnionSubclassEntityPersister)
                return ((UnionSubclassEntityPersister)(metadata)).RootTableName;

            throw new InvalidOperationException(
                string.Format("Невозможно установить lock на класс: {0}, класс не имеет таблицы", typeof(T)));
        }

        public IList<T> GetAll(IEnumerable<IHasId> objects)
        {
            return GetAll(objects.Select(i => i.Id));
        }

        public IList<T> GetAll(IEnumerable<long> ids)
        {
            // One IN query. Ids with no row are simply absent, and the result order is not tied to
            // the order of ids.
            return session.CreateCriteria(typeof(T))
                .Add(Restrictions.In("Id", ids.ToList()))
                .List<T>();
        }
        public virtual T Get(long id)
        {
            return session.Get<T>(id);
        }

        /// <summary>
        /// Create a proxy instance without hitting the DB.
        /// To check for the actual existence of the instance one must call Hibernate.IsInitialized and look for a ObjectNotFoundException if the instance doesn't exist
        /// </summary>
        public virtual T Load(long id)
        {
            return session.Load<T>(id);
        }
        public virtual void Save(T obj)
        {
            // Flushes after every save, so SaveAll over n items flushes n times.
            session.SaveOrUpdate(obj);
            Flush();
        }

        public virtual void SaveAll(IEnumerable<T> list)
        {
            foreach (var item in list)
                Save(item);
        }

        public virtual void Delete(T obj)
        {
            session.Delete(obj);
            Flush();
        }

        public virtual void Delete(long objId)
        {
            Delete(Get(objId));
        }

        public virtual void DeleteAll(IEnumerable<T> list)
        {
            // Unlike SaveAll, the deletes are queued and flushed once at the end.
            foreach (var item in list)
                session.Delete(item);
            Flush();
        }

        protected IList<T> CriteriaList(CriterionDelegate criterionDelegate)
        {
            var criteria = session.CreateCriteria(typeof(T));
            // A null delegate leaves the criteria empty and returns every row of T.
            if (criterionDelegate != null)
                criterionDelegate(criteria);
            return criteria.List<T>();
        }

        protected IList<T> CriteriaList(params ICriterion[] criterions)
        {
            // Called with no criteria, for example from GetAll, this lists the whole table.
            if (criterions.Length == 0)
                return CriteriaList((CriterionDelegate)null);

            return CriteriaList((criteria) =>
                {
                    foreach (var criterion in criterions)
                        criteria.Add(criterion);
                });
        }

        protected delegate void CriterionDelegate(ICriteria criteria);

        public long GetAppServerId()
        {
            return session.CreateQuery("select sk.AppServer.Id from SecurityKey " +
                                       "sk where sk.PrivateKey is not null")
                .UniqueResult<long>();
        }

        public virtual void Migrate(T obj, string tableName, string actionName)
        {
            using (var command = session.Connection.CreateCommand())
            {
                // Enlisting the raw command in the session's transaction makes the insert commit
                // or roll back together with the mapped changes.
                session.Transaction.Enlist(command);
                command.CommandType = System.Data.CommandType.Text;
                // String values pass through EscapeSqlLiteral. Ids and the actor id from
                // GetAppServerId go in as plain numbers.
                command.CommandText =
                    string.Format(@"insert into migration_record (RECORD_TABLE, RECORD_ID, ACTION_TYPE, ACTOR_ID) 
                    values ('{0}', {1}, '{2}', {3})", EscapeSqlLiteral(tableName), obj.Id, EscapeSqlLiteral(actionName), GetAppServerId());
                command.ExecuteNonQuery();
            }
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so the value stays inside an SQL string literal: a'b becomes
            // a''b. Null stays null, and string.Format then renders it as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
