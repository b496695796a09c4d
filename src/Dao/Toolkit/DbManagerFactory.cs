using System;
using BLToolkit.Data;
using Spring.Data.Common;
using Spring.Data.Support;
using Spring.Transaction.Support;

// ReSharper disable once CheckNamespace
namespace DB.Dao.Toolkit
{
    public class DbManagerFactory
    {
        /// <summary>
        /// Key the per-transaction Db is bound under. The disposer unbinds this same key.
        /// </summary>
        private const string DBMANAGERKEY = "DbManager";

        public DbProvider DbProvider { private get; set; }

        /// <summary>
        /// One Db per active Spring transaction on this thread, so its work commits or rolls back
        /// with that transaction. Throws outside a transaction.
        /// </summary>
        public Db Db
        {
            get
            {
                //Управление DbManager. Явно разрыв интерфейса, но это предусмотренные нюансы
                if (!TransactionSynchronizationManager.ActualTransactionActive)
                    //Если спросили DbManager в нетранзации, то сразу кидаем ошибку
                    throw new InvalidOperationException("Cannot use DbManager without transaction");

                Db result;
                //Смотрим - может в текущей транзакции для текущего потока DbManager уже создавался...
                if (TransactionSynchronizationManager.HasResource(DBMANAGERKEY))
                    //...и сразу его возвращаем...
                    result = (Db) TransactionSynchronizationManager.GetResource(DBMANAGERKEY);
                else
                {
                    //...а если не было - создаем...
                    var conHolder = (ConnectionHolder) TransactionSynchronizationManager.GetResource(DbProvider);
                    // Built on the transaction held in the ConnectionHolder Spring bound to
                    // DbProvider.
                    result = new Db(conHolder.Transaction);
                    //...ставим клинер на коммит и комплит транзакции...
                    TransactionSynchronizationManager.RegisterSynchronization(new DbManagerDisposer(result));
                    //...регистрируем созданный DbManager в контексте транзакции, чтоб потом можно было его найти...
                    TransactionSynchronizationManager.BindResource(DBMANAGERKEY, result);
                }
                //...и возвращаем.
                return result;
            }
        } 

        /// <summary>
        /// Opens its own connection outside any transaction. The caller must dispose the Db, which
        /// also disposes the connection.
        /// </summary>
        public Db CreateDb()
        {
            var conn = DbProvider
                .CreateConnection();
            Db res = new Db(conn);
            res.Disposed += (sender, args) => conn.Dispose();
            return res;
        }

        public class DbManagerDisposer : ITransactionSynchronization
        {
            private readonly DbManager dbManager;

            public DbManagerDisposer(DbManager dbManager)
            {
                this.dbManager = dbManager;
            }

            public void Suspend() {}

            public void Resume() {}

            public void BeforeCommit(bool readOnly)
            {
            }

            public void AfterCommit()
            {}

            public void BeforeCompletion() {}

            /// <summary>
            /// Called after commit and after rollback alike.
            /// </summary>
            public void AfterCompletion(TransactionSynchronizationStatus status)
            {
                dbManager.Dispose();
                TransactionSynchronizationManager.UnbindResource(DBMANAGERKEY);
            }
        }
    }
}
