using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Значение показателя паспорта МСУО. Id = -1 у ещё не заполненного показателя.
    /// </summary>
    [Serializable]
    public class DtoMuoProperty : DtoIdentified
    {
        public DtoMuoProperty(long id, MuoPropertyTypeEx propertyType, string data, long muoPassportId)
            : base(id)
        {
            PropertyType = propertyType;
            Data = data;
            MuoPassportId = muoPassportId;
        }

        public MuoPropertyTypeEx PropertyType { get; set; }
        public string Data { get; set; }
        public long MuoPassportId { get; set; }
    }
}
