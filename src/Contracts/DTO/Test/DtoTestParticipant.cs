using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Test
{
    /// <summary>
    ///     Участник тестирования: запись ученика в классе, ФИО и класс.
    /// </summary>
    [Serializable]
    public class DtoTestParticipant
    {
        public long StudentInClassId { get; set; }
        public Fio Fio { get; set; }
        /// <summary>
        ///     Класс текстом
        /// </summary>
        public string Class { get; set; }
    }
}
