// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Причина выбытия для таблицы 15 отчёта ОШ-1 (ReasonToPlaceType.LeavingReasonTypeForOSH,
    /// справочник LeavingReasonTypeForOSHEx). The reports number the reason rows from 02 in key
    /// order and leave the "other" reason out of the total "сумма строк 02-06, 08-15", so that
    /// reason is the sixth key (row 07); the keys 1-14 are the rows 02-15. Each report names the
    /// two special reasons differently; the names are aliases.
    /// </summary>
    public enum LeavingReasonTypeForOSH
    {
        N1 = 1,

        N2,

        N3,

        N4,

        N5,

        /// <summary>Другие причины (строка 07, не входит в итог).</summary>
        Other,
        OtherReasons = Other,
        Others = Other,
        Pereevod = Other,

        N7,

        /// <summary>
        /// Причина, которую отчёты выбирают по общей причине выбытия, а не по причине для ОШ.
        /// </summary>
        N8,
        FcdoDueToDisease = N8,
        OstalosVOu = N8,
        ToOtherSchool = N8,

        N9,

        N10,

        N11,

        N12,

        N13,

        N14
    }
}
