/*
 * A worker's vacation record: the VacationOrder behind it, the number of base vacation days, an
 * extra vacation type, and two periods, one labelled working and one labelled vacation. It has
 * only properties.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Отпуск", "")]
    public class Vacation : VersionedStuderObject
    {
        [RussianNames("вид дополнительного отпуска", "")]
        public virtual VacationType ExtraVacationType { get; set; }

        [RussianNames("приказ", "")] public virtual Orders.WorkerOrders.VacationOrder VacationOrder { get; set; }

        [RussianNames("количество дней основного отпуска", "")]
        public virtual int BaseVacationDays { get; set; }

        [RussianNames("Сотрудник", "")] public virtual Worker Worker { get; set; }

        [RussianNames("Рабочий период", "")] public virtual Period WorkingPeriod { get; set; }

        [RussianNames("Период отпуска", "")] public virtual Period VacationPeriod { get; set; }
    }
}
