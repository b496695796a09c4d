using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Степень родства члена семьи работника (справочник D_FAMILY_MEMBER_TYPE).
    /// </summary>
    [Serializable]
    public class FamilyMemberType : BaseDtoDictionaryItem
    {
    }
}
