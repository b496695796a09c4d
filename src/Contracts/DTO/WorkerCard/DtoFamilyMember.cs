using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    /// Член семьи работника.
    /// </summary>
    [Serializable]
    public class DtoFamilyMember
    {
        public FamilyMemberType FamilyMemberType { get; set; }
        public int BirthYear { get; set; }
        public Fio Fio { get; set; }
    }
}
