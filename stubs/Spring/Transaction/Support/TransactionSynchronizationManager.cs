// Stand-in for Spring.NET's TransactionSynchronizationManager: the resources and synchronizations
// bound to the current thread's transaction.
using System.Collections.Generic;
using System;

namespace Spring.Transaction.Support
{
    public static class TransactionSynchronizationManager
    {
        [ThreadStatic] private static Dictionary<object, object> resources;
        [ThreadStatic] private static List<ITransactionSynchronization> synchronizations;
        [ThreadStatic] private static bool actualTransactionActive;

        public static bool ActualTransactionActive
        {
            get { return actualTransactionActive; }
            set { actualTransactionActive = value; }
        }

        private static Dictionary<object, object> Resources
        {
            get { return resources ?? (resources = new Dictionary<object, object>()); }
        }

        public static IList<ITransactionSynchronization> Synchronizations
        {
            get { return synchronizations ?? (synchronizations = new List<ITransactionSynchronization>()); }
        }

        public static bool HasResource(object key)
        {
            return Resources.ContainsKey(key);
        }

        public static object GetResource(object key)
        {
            object value;
            return Resources.TryGetValue(key, out value) ? value : null;
        }

        public static void BindResource(object key, object value)
        {
            Resources.Add(key, value);
        }

        public static object UnbindResource(object key)
        {
            var value = GetResource(key);
            Resources.Remove(key);
            return value;
        }

        public static void RegisterSynchronization(ITransactionSynchronization synchronization)
        {
            Synchronizations.Add(synchronization);
        }
    }
}
