using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Ученик группы на занятии.
    /// </summary>
    [Serializable]
    public class DtoStudentInLesson : DtoIdentified
    {
        public Fio Fio { get; set; }
    }
}
