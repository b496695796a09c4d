using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Папка показателей паспорта ОУ с названием (справочник OU_PROPERTY_FOLDER).
    /// </summary>
    [Serializable]
    public class OuPropertyFolderEx : DtoEnumDictionaryItem<OuPropertyFolder>
    {
        /// <summary>
        /// Родительская папка; null у корневой.
        /// </summary>
        public virtual OuPropertyFolder? Parent { get; set; }
    }
}
