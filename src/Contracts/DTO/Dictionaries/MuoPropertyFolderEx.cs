using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Папка показателей паспорта МОУО с названием (справочник MUO_PROPERTY_FOLDER).
    /// </summary>
    [Serializable]
    public class MuoPropertyFolderEx : DtoEnumDictionaryItem<MuoPropertyFolder>
    {
        /// <summary>
        /// Родительская папка; null у корневой.
        /// </summary>
        public virtual MuoPropertyFolder? Parent { get; set; }
    }
}
