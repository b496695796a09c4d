using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Ведомственная принадлежность ОУ (справочник вышестоящих учреждений).
    /// </summary>
    [Serializable]
    public class BossInstitutionType : BaseDtoDictionaryItem
    {
    }
}
