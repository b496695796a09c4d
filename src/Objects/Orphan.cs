using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    /// <summary>
    ///     Информация об сироте обучающегося
    /// </summary>
    [RussianNames("Сирота", "")]
    public class Orphan : VersionedStuderObject
    {
        /// <summary>
        ///     Место жительства
        /// </summary>
        [RussianNames("Место жительства")]
        public virtual OrphanHomeType Home { get; set; }

        /// <summary>
        ///     Постановление
        /// </summary>
        [RussianNames("Постановление")]
        public virtual string Document { get; set; }

        /// <summary>
        ///     Номер документа
        /// </summary>
        [RussianNames("Номер")]
        public virtual string Number { get; set; }

        /// <summary>
        ///     Дата документа
        /// </summary>
        [RussianNames("Дата")]
        public virtual DateTime? DocumentDate { get; set; }

        /// <summary>
        ///     Является ли ребенок подопечным
        /// </summary>
        [RussianNames("Является опекаемым")]
        public virtual bool Patroneted { get; set; }

        /// <summary>
        /// Throws NullReferenceException when Home is null, for example on a record saved without a
        /// place of residence; check Home before displaying an incomplete record.
        /// </summary>
        public override string ToString()
        {
            return Home.ToString();
        }
    }
}
