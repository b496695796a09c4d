using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.Filter.Dictionaries
{
    /// <summary>
    /// Статус и ОУ, у которого он установлен. Пары с равными статусом и ОУ равны, так что Distinct
    /// оставляет одну.
    /// </summary>
    public class StatusPair<TStatus, TOu>
    {
        public StatusPair(TStatus status, TOu ou)
        {
            Status = status;
            Ou = ou;
        }

        public TStatus Status { get; private set; }
        public TOu Ou { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as StatusPair<TStatus, TOu>;
            return other != null
                   && EqualityComparer<TStatus>.Default.Equals(Status, other.Status)
                   && EqualityComparer<TOu>.Default.Equals(Ou, other.Ou);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<TStatus>.Default.GetHashCode(Status) * 397
                   ^ EqualityComparer<TOu>.Default.GetHashCode(Ou);
        }
    }
}
