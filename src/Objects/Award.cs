/*
 * Persistent record of an award, mapped to and from DtoAward. The DTO gets a flag saying whether
 * an order created the award, and an update from a DTO never changes the linked order.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Objects.Orders.StudentOrders;

namespace DB.Objects
{
    [RussianNames("Награда", "")]
    public class Award : VersionedStuderObject
    {
        [RussianNames("Дата")]
        public virtual DateTime? AwardDate { get; set; }

        [RussianNames("Название награды")]
        public virtual StudentBonusType Name { get; set; }

        [RussianNames("Кем выдана")]
        public virtual string GivenBy { get; set; }

        [RussianNames("Основание")]
        public virtual string Reason { get; set; }

        [RussianNames("Создано приказом")]
        public virtual StudentBonusOrder CreatedByOrder { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}", Name, AwardDate);
        }

        public virtual DtoAward ToDtoAward()
        {
            // The last argument is true only when CreatedByOrder is set and its Id is above zero,
            // so a linked order with Id 0 still gives false.
            return new DtoAward(Id, Name, AwardDate, GivenBy, Reason, CreatedByOrder!=null && CreatedByOrder.Id > 0);
        }

        public virtual void UpdateFromDto(DtoAward dto)
        {
            // CheckDtoId runs before any field is copied; Id and CreatedByOrder keep their current
            // values.
            CheckDtoId(dto);
            Name = dto.Name;
            AwardDate = dto.AwardDate;
            GivenBy = dto.GivenBy;
            Reason = dto.Reason;
        }
    }
}
