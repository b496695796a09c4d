/*
 * Service length stored as separate counts of years, months and days, together with the date the
 * record was made. A record counts as empty exactly when that date is missing. ToDtoWorkerStazh
 * exports the values under a type label supplied by the caller, and UpdateFromDto reads them back.
 * The counts are never normalised, so 14 months stays 14 months rather than becoming 1 year 2
 * months.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
    {
    /// <summary>
    /// Запись стажа
    /// </summary>
    [RussianNames("Запись стажа")]
    public class StazhRecord
        {
        private int years;
        private int months;
        private int days;
        private DateTime? recordDate;

        /// <summary>
        /// лет
        /// </summary>
        [RussianNames("лет")]
        public virtual int Years
            {
            get { return years; }
            set { years = value; }
            }
        
        /// <summary>
        /// месяцев
        /// </summary>
        [RussianNames("месяцев")]
        public virtual int Months
            {
            get { return months; }
            set { months = value; }
            }
       
        /// <summary>
        /// дней
        /// </summary>
        [RussianNames("дней")]
        public virtual int Days
            {
            get { return days; }
            set { days = value; }
            }

        /// <summary>
        /// Дата записи
        /// </summary>
        [RussianNames("Дата записи")]
        public virtual DateTime? RecordDate
            {
            get { return recordDate; }
            set { recordDate = value; }
            }

        public override string ToString()
            {
            // Emptiness depends only on RecordDate, so a record with 5 years but no date still
            // prints "не задан".
            if (IsEmpty)
                return "не задан";
            // Produces, for example, "date - 5, 3, 10"; the date text follows the current culture.
            return string.Format("{0} - {1}, {2}, {3}", RecordDate, Years, Months, Days);
            }

        public bool IsEmpty
            {
            get { return RecordDate == null; }
            }

        /// <summary>
        /// Copies the counts and RecordDate.
        /// </summary>
        public object Clone()
            {
            // Writes the backing fields directly and returns a new, independent record; all four
            // members are value types, so the copy shares nothing with the original.
            return new StazhRecord()
                {
                days = days,
                months = months,
                years = years,
                recordDate = recordDate
                };
            }

        /// <summary>
        /// stazhType is passed to the DTO unchanged as its label; this class does not check it.
        /// </summary>
        public virtual DtoWorkerStazh ToDtoWorkerStazh(string stazhType)
            {
            return new DtoWorkerStazh(stazhType, Years, Months, Days, RecordDate);
            }

        public virtual void UpdateFromDto(DtoWorkerStazh dto)
            {
            // Copies all four values, so a DTO without StazhDate makes this record empty.
            Years = dto.StazhYears;
            Months = dto.StazhMonths;
            Days = dto.StazhDays;
            RecordDate = dto.StazhDate;
            }
        }
    }
