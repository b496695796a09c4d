using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Изменение статуса ОУ.
    /// </summary>
    [Serializable]
    public class DtoOuStatus
    {
        public DateTime ChangeDate { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
    }
}
