using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.ProverimCom
{
    /// <summary>
    ///     Ученик для сопоставления с выгрузкой: ФИО, параллель и буква класса.
    /// </summary>
    [Serializable]
    public class StudentVariant : DtoIdentified
    {
        public Fio Fio { get; set; }
        public ClassType? ClassType { get; set; }
        public string SchoolClassLetter { get; set; }
    }
}
