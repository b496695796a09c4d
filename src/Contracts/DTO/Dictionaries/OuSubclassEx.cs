using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид ОУ с названием и типом, к которому он относится (справочник DX_OU_SUBCLASS).
    /// </summary>
    [Serializable]
    public class OuSubclassEx : DtoEnumDictionaryItem<OuSubclass>
    {
        /// <summary>
        /// Тип ОУ, к которому относится вид.
        /// </summary>
        public virtual OuClass OuClass { get; set; }
    }
}
