/*
 * Persisted record grouping one worker's four service-length figures: total, uninterrupted,
 * bonus-earning and teaching. Each figure is a separate StazhRecord with its own counts and
 * recording date.
 */
using Contracts.Attributes;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
    {
    /// <summary>
    /// Стаж
    /// </summary>
    [RussianNames("Стаж")]
    public class Stazh : VersionedStuderObject
        {
        /// <summary>
        /// Общий стаж
        /// </summary>
        [RussianNames("Общий стаж", "Общий")]
        public virtual StazhRecord TotalStazh { get; set; }

        /// <summary>
        /// Непрерывный стаж
        /// </summary>
        [RussianNames("Непрер стаж", "Непрерывный")]
        public virtual StazhRecord Uninterrupted { get; set; }

        /// <summary>
        /// Стаж, дающий надбавку
        /// </summary>
        [RussianNames("Дающий надбавку стаж", "Дающий надбавку")]
        public virtual StazhRecord ExtraPaid { get; set; }

        /// <summary>
        /// Сотрудник
        /// </summary>
        [RussianNames("Сотрудник")]
        public virtual Worker Worker { get; set; }

        /// <summary>
        /// Педагогический стаж
        /// </summary>
        [RussianNames("Пед стаж", "Педагогический")]
        public virtual StazhRecord TeachingJob { get; set; }

        /// <summary>
        /// Shows only the total. A total with no record date gives "Общий стаж не задан", and a
        /// null TotalStazh gives "Общий стаж " with nothing after it.
        /// </summary>
        public override string ToString()
            {
            return string.Format("Общий стаж {0}", TotalStazh);
            }

        }
    }
