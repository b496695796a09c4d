/*
 * Extension methods that classify report statuses and store a report job's remark text as UTF-8
 * bytes.
 */
using System;
using System.Text;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;

namespace DB.Objects
{
    public static class StatusTypeExtensions
    {
        /// <summary>
        /// Gives true only for Обработан, Проверен and Утвержден, and false for every other value.
        /// </summary>
        public static bool CanMarkAs(this StatusType statusType)
        {
            switch (statusType)
            {
                case StatusType.Обработан:
                case StatusType.Проверен:
                case StatusType.Утвержден:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Unlike CanMarkAs, every handled status is named explicitly: five values give true, three
        /// give false, and any other value throws ArgumentOutOfRangeException rather than falling
        /// back to a default.
        /// </summary>
        public static bool CanRecalc(this StatusType statusType)
        {
            switch (statusType)
            {
                case StatusType.Сформирован:
                case StatusType.Загружен:
                case StatusType.Проверен:
                case StatusType.Утвержден:
                case StatusType.ПересчетВыполняется:
                    return true;
                case StatusType.Обработан:
                case StatusType.Объединен:
                case StatusType.Удален:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("statusType");
            }
        }
        /// <summary>
        /// Remark must be non-null, because Encoding.GetString throws ArgumentNullException for a
        /// null array.
        /// </summary>
        public static string GetRemarkString(this ReportJob reportJob)
        {
            return Encoding.UTF8.GetString(reportJob.Remark);
        }

        public static void SetRemark(this ReportJob reportJob, string remark)
        {
            reportJob.Remark = Encoding.UTF8.GetBytes(remark);
        }
    }
}
