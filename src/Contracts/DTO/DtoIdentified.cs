using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Dto с ключом
    /// </summary>
    [Serializable]
    public class DtoIdentified : IHasId
    {
        public DtoIdentified()
        {
        }

        public DtoIdentified(long id)
        {
            Id = id;
        }

        public long Id { get; set; }
    }
}
