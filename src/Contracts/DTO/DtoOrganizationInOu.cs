using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Некоммерческая организация в паспорте ОУ.
    /// </summary>
    [Serializable]
    public class DtoOrganizationInOu : DtoIdentified
    {
        public string OrganizationName { get; set; }
        public JuridicalFormType JuridicalFormType { get; set; }
        public string ControlOrgan { get; set; }
        public Fio BossFio { get; set; }
        public string Notes { get; set; }
    }
}
