using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид дополнительного отпуска работника (справочник D_VACATION_TYPE).
    /// </summary>
    [Serializable]
    public class VacationType : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Ids of the maternity leave and of the child-care leave. The reports bind these lists
        /// as "vc.ExtraVacationType in (:list)", so they must be the Ids of those rows.
        /// </summary>
        public static readonly long[] DecretAndChildCareVacations = { 1, 2 };

        /// <summary>
        /// Декретные отпуска: те же отпуска по беременности и родам и по уходу за ребёнком.
        /// </summary>
        public static readonly long[] DecretVacations = DecretAndChildCareVacations;

        /// <summary>
        /// Ids of the long (up to one year) teacher's leave and of the unpaid leave.
        /// </summary>
        public static readonly long[] SabbaticalAndWithoutPaymentVacations = { 3, 4 };
    }
}
