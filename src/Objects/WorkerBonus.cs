/*
 * Holds one bonus for a worker, with its type, motive, reason, amount and the order that created
 * it, using explicit backing fields, and converts it to and from DtoWorkerBonus. Order is only
 * read to work out the DTO's CreatedByOrder flag and is never changed by UpdateFromDto.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;
using DB.Objects.Orders;

namespace DB.Objects
{
    [RussianNames("Поощрение работника", "")]
    public class WorkerBonus : VersionedStuderObject
    {
        /// <summary>
        /// The bonus type is stored as a string, not as the WorkerBonusType object, and is
        /// converted back on each read.
        /// </summary>
        private string bonusType;
        private string motivation;
        private string reason;
        private WorkerOrder order;
        private double money;

        [RussianNames("тип поощрения", "")]
        public virtual WorkerBonusType BonusType
        {
            get { return (WorkerBonusType)bonusType; }
            // The value is first cast to BaseDtoDictionaryItem, so that type's conversion to
            // string decides what is stored. The getter casts that string back to WorkerBonusType.
            set { bonusType = (string)(BaseDtoDictionaryItem)value; }
        }

        [RussianNames("мотив поощрения", "")]
        public virtual string Motivation
        {
            get { return motivation; }
            set { motivation = value; }
        }

        [RussianNames("основание поощрения", "")]
        public virtual string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        [RussianNames("создано приказом", "")]
        public virtual WorkerOrder Order
        {
            get { return order; }
            set { order = value; }
        }

        [RussianNames("сумма поощрений", "")]
        public virtual double Money
        {
            get { return money; }
            set { money = value; }
        }

        /// <summary>
        /// CreatedByOrder is worked out from whether a saved order is linked, not stored on its own;
        /// the empty order that WorkerBonusFactory sets for mapping has no id and does not count.
        /// </summary>
        public virtual DtoWorkerBonus DtoWorkerBonus()
        {
            return new DtoWorkerBonus
                       {
                           BonusMotiv = Motivation,
                           BonusReason = Reason,
                           BonusSumm = Money,
                           BonusType = BonusType,
                           Id = Id,
                           CreatedByOrder = order != null && order.Id > 0
                       };
        }

        /// <summary>
        /// Copies the four editable fields. Id and Order stay as they are, so this never links a
        /// bonus to an order or unlinks it.
        /// </summary>
        public virtual void UpdateFromDto(DtoWorkerBonus dto)
        {
            Motivation = dto.BonusMotiv;
            Reason = dto.BonusReason;
            Money = dto.BonusSumm;
            BonusType = dto.BonusType;
        }
    }
}
