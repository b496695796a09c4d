using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Строка алфавитной книги: ученик, его зачисление и выбытие.
    /// </summary>
    [Serializable]
    public class DtoAlphabetBook
    {
        public string Fio { get; set; }
        public string LkNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public string NativeLanguage { get; set; }
        public string Sex { get; set; }
        public string Address { get; set; }

        public DateTime InDate { get; set; }
        public string InClass { get; set; }
        public string InFrom { get; set; }
        public string CurrentClass { get; set; }

        /// <summary>
        /// Не заполнена, пока у ученика нет приказа о выбытии.
        /// </summary>
        public DateTime? OutDate { get; set; }
        public string OutClass { get; set; }
        public string OutOrderName { get; set; }
        public string OutPlace { get; set; }
        public string OutReason { get; set; }
    }
}
