// Stand-in for Spring.NET's TransactionSynchronizationStatus: how a transaction ended.
namespace Spring.Transaction.Support
{
    public enum TransactionSynchronizationStatus
    {
        Committed,
        Rolledback,
        Unknown
    }
}
