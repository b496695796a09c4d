using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Работник в списках: ФИО и табельный номер.
    /// </summary>
    [Serializable]
    public class DtoWorker : DtoIdentified
    {
        public DtoWorker(long id, Fio fio, string registryNumber)
            : base(id)
        {
            Fio = fio;
            RegistryNumber = registryNumber;
        }

        public Fio Fio { get; set; }

        /// <summary>
        /// Табельный номер.
        /// </summary>
        public string RegistryNumber { get; set; }
    }
}
