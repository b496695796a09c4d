using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Группа учеников вместе с учениками.
    /// </summary>
    [Serializable]
    public class DtoStudentGroupWithStudents
    {
    }
}
