// Stand-in for Spring.NET's ITransactionSynchronization: callbacks around a transaction's end.
namespace Spring.Transaction.Support
{
    public interface ITransactionSynchronization
    {
        void Suspend();
        void Resume();
        void BeforeCommit(bool readOnly);
        void AfterCommit();
        void BeforeCompletion();
        void AfterCompletion(TransactionSynchronizationStatus status);
    }
}
