using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Test
{
    /// <summary>
    ///     Результат участника тестирования: оценки по пятибалльной и стобалльной шкале и документ.
    /// </summary>
    [Serializable]
    public class DtoTestParticipantMark : DtoIdentified
    {
        public long Version { get; set; }
        public Fio Fio { get; set; }
        /// <summary>
        ///     Класс текстом
        /// </summary>
        public string Class { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public int Mark5 { get; set; }
        public int Mark100 { get; set; }
    }
}
