using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Students
{
    /// <summary>
    ///     Имя и связанные с ним счётчики.
    /// </summary>
    [Serializable]
    public class NamedCounts<TName, TCounts>
    {
        public NamedCounts(TName name, TCounts counts)
        {
            Name = name;
            Counts = counts;
        }

        public TName Name { get; set; }
        public TCounts Counts { get; set; }
    }
}
