using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassMaster
{
    /// <summary>
    /// Строка ведомости классного руководителя: ученик и его оценки и пропуски по предметам.
    /// </summary>
    [Serializable]
    public class ClassMasterStudentInfo
    {
        public string Number { get; set; }
        public string Fio { get; set; }
        public TT Info { get; set; }

        /// <summary>
        /// Ячейки строки ученика.
        /// </summary>
        [Serializable]
        public class TT
        {
            /// <summary>
            /// One pair of mark and absence text ("2/1/0") per subject column, then the mean mark
            /// and the absence totals.
            /// </summary>
            public List<KeyValuePair<string, string>> Info { get; set; }
        }
    }
}
