// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Смена, в которую занимается класс (SchoolClass.Smena). The Rik76 reports of both years
    /// count the second shift as Smena1 and the third as Smena2, the other reports name the first
    /// two shifts One/First and Two/Second; those names are aliases. The Sv1 reports add each of their shift names to a
    /// separate column, so those stay distinct.
    /// </summary>
    public enum SmenaType
    {
        /// <summary>Первая смена.</summary>
        First,
        One = First,

        /// <summary>Вторая смена.</summary>
        Second,
        Smena1 = Second,
        Two = Second,

        /// <summary>Третья смена.</summary>
        Smena2,

        OneFirst,

        OneSecond,

        Evening,

        Correctional,

        FireAndRescue,

        Weekend
    }
}
