using System;

// ReSharper disable once CheckNamespace
namespace Contracts
{
    /// <summary>
    /// Описание привилегии для клиента: привилегия и её текст.
    /// </summary>
    [Serializable]
    public class DtoPrivilegeDescription
    {
        public DtoPrivilegeDescription(Privilege privilege, string description)
        {
            Privilege = privilege;
            Description = description;
        }

        public Privilege Privilege { get; set; }
        public string Description { get; set; }
    }
}
