using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     Карточка ученика для передачи в зашифрованном виде.
    /// </summary>
    [Serializable]
    public class XmlStudentCard
    {
    }
}
