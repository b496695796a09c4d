using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Организация, проводившая повышение квалификации (справочник D_UPG_ORGANISATION_TYPE).
    /// </summary>
    [Serializable]
    public class UpgOrganisationType : BaseDtoDictionaryItem
    {
    }
}
