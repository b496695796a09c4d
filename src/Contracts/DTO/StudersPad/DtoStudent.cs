using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudersPad
{
    /// <summary>
    ///     Краткие сведения об ученике.
    /// </summary>
    [Serializable]
    public class DtoStudent
    {
        public long StudentId { get; set; }
        public string KiasuoCode { get; set; }
        /// <summary>
        ///     Полное ФИО
        /// </summary>
        public string Fio { get; set; }
        public DateTime? BirthDate { get; set; }
        public Sex? Sex { get; set; }
    }
}
