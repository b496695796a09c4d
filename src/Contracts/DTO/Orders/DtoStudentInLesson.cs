using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Ученик группы на занятии.
    /// </summary>
    [Serializable]
    public class DtoStudentInLesson
    {
    }
}
