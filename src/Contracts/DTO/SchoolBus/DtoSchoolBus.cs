using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.SchoolBus
{
    /// <summary>
    ///     Школьный автобус.
    /// </summary>
    [Serializable]
    public class DtoSchoolBus
    {
    }
}
