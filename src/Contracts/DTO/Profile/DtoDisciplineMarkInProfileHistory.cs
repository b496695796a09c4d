using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
    /// <summary>
    ///     Исторические записи об оценках по дисциплинам в профильных группах
    /// </summary>
    public class DtoDisciplineMarkInProfileHistory
    {
        public DtoDisciplineMarkInProfileHistory()
        {
        }

        /// <summary>
        /// Unlike the other profile DTOs, this has no inherited Id. The mark is identified by
        /// DisciplineMarkInProfileId and the history entry by HistoryId. There is no student link
        /// id, and swapped long arguments compile without error.
        /// </summary>
        public DtoDisciplineMarkInProfileHistory(long disciplineMarkInProfileId, long historyId, DateTime auditInsTime, string actionType, long disciplineInProfileId, long profileDisciplineMarkCatalogId)
        {
            DisciplineMarkInProfileId = disciplineMarkInProfileId;
            HistoryId = historyId;
            AuditInsTime = auditInsTime;
            ActionType = actionType;
            DisciplineInProfileId = disciplineInProfileId;
            ProfileDisciplineMarkCatalogId = profileDisciplineMarkCatalogId;
        }

        /// <summary>
        ///     Id
        /// </summary>
        public long DisciplineMarkInProfileId { get; set; }

        /// <summary>
        ///     HistoryId
        /// </summary>
        public long HistoryId { get; set; }

        /// <summary>
        ///     Дата/время вставки записи в историю
        /// </summary>
        public DateTime AuditInsTime { get; set; }

        /// <summary>
        ///     Тип операции
        /// </summary>
        public string ActionType { get; set; }

        /// <summary>
        ///     Id дисциплины в профильной группе
        /// </summary>
        public long DisciplineInProfileId { get; set; }

        /// <summary>
        ///     Id элемента в каталоге оценок по дисциплинам профильных групп
        /// </summary>
        public long ProfileDisciplineMarkCatalogId { get; set; }
    }
}
