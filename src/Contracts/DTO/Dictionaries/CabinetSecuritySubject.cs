using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Учебный предмет, по которому учитывается оснащённость кабинета (справочник D_CABINET_SECURITY).
    /// </summary>
    [Serializable]
    public class CabinetSecuritySubject : BaseDtoDictionaryItem
    {
    }
}
