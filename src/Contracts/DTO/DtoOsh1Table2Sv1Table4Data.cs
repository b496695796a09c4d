using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Итоги прошедшего учебного года для таблицы 2 ОШ-1 и таблицы 4 СВ-1.
    /// </summary>
    [Serializable]
    public class DtoOsh1Table2Sv1Table4Data
    {
        /// <summary>
        /// Численности по ячейкам; индекс - номер параллели (ClassType), далее дополнительные строки.
        /// </summary>
        public int[] Data { get; set; }

        public int BasicAttestat { get; set; }
        public int FullAttestat { get; set; }
        public int NoAttestat { get; set; }
        public int ExternBasicAttestat { get; set; }
        public int ExternFullAttestat { get; set; }
        public int ExternTotal { get; set; }

        /// <summary>
        /// Допущены к выпускным экзаменам.
        /// </summary>
        public int VypuskExam { get; set; }

        public int EgeTotal { get; set; }
        public int EgeRussian { get; set; }
        public int EgeRussianPassed { get; set; }
        public int EgeMath { get; set; }
        public int EgeMathPassed { get; set; }
    }
}
