using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Пребывание ученика в классе: период, класс и приказы о прибытии и выбытии.
    /// </summary>
    [Serializable]
    public class DtoStudentInClass
    {
        public DtoStudentInClass(Period period, string schoolClass, string orderIn, string orderOut)
        {
            Period = period;
            SchoolClass = schoolClass;
            OrderIn = orderIn;
            OrderOut = orderOut;
        }

        public Period Period { get; set; }

        /// <summary>
        /// Название класса.
        /// </summary>
        public string SchoolClass { get; set; }

        public string OrderIn { get; set; }
        public string OrderOut { get; set; }
    }
}
