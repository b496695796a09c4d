using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Справочники.
    /// </summary>
    public interface IDictionaryService
    {
        /// <summary>
        /// Справочник перечисления: элементы TEx по значениям TEnum.
        /// </summary>
        EnumDict<TEnum, TEx> GetEnum<TEnum, TEx>() where TEx : DtoEnumDictionaryItem<TEnum>;

        /// <summary>
        /// Все элементы строкового справочника T.
        /// </summary>
        IList<T> GetStrings<T>() where T : BaseDtoDictionaryItem;
    }
}
