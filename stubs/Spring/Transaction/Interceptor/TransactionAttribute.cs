// Stand-in for Spring.NET's [Transaction] attribute: only a marker here; the work runs in the
// transaction that InitializeDbContext() opens.
using System;

namespace Spring.Transaction.Interceptor
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public bool ReadOnly { get; set; }
    }
}
