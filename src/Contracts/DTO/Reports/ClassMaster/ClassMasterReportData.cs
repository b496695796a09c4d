using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassMaster
{
    /// <summary>
    /// Сводная ведомость классного руководителя: оценки и пропуски учеников класса по предметам
    /// за учебный период.
    /// </summary>
    [Serializable]
    public class ClassMasterReportData
    {
        public string Class { get; set; }
        public string StudyPeriod { get; set; }
        /// <summary>
        /// Names of the 16 subject columns. Empty names pad the list when the class has fewer
        /// subjects.
        /// </summary>
        public TT Subjects { get; set; }
        public List<ClassMasterStudentInfo> Table { get; set; }
        /// <summary>
        /// Mean mark of each subject column, then the mean of the student means and the absence
        /// totals.
        /// </summary>
        public TT Total { get; set; }

        /// <summary>
        /// Строка заголовка или итогов ведомости: по одному тексту на колонку.
        /// </summary>
        [Serializable]
        public class TT
        {
            public List<string> Info { get; set; }
        }
    }
}
