using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     История обучения ученика.
    /// </summary>
    [Serializable]
    public class DtoEduHistory
    {
        /// <summary>
        /// Пребывания ученика в классах, по порядку.
        /// </summary>
        public IList<DtoStudentInClass> Classes { get; set; }
    }
}
