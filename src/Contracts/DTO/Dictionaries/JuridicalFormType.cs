using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Организационно-правовая форма (справочник D_JURIDICAL_FORM_TYPE).
    /// </summary>
    [Serializable]
    public class JuridicalFormType : BaseDtoDictionaryItem
    {
    }
}
