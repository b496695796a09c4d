/*
 * Builds dictionaries straight from DictionaryDao: an enum dictionary wraps the items of its
 * extended type, and a string dictionary is the item list itself.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.Services;
using DB.Dao.Interfaces;

namespace DB.Services.Impl
{
    /// <summary>
    /// Dictionaries read from their tables on every call.
    /// </summary>
    public class DictionaryService : IDictionaryService
    {
        public IDictionaryDao DictionaryDao { private get; set; }

        /// <summary>
        /// The TEx items are wrapped as they come.
        /// </summary>
        public EnumDict<TEnum, TEx> GetEnum<TEnum, TEx>() where TEx : DtoEnumDictionaryItem<TEnum>
        {
            return new EnumDict<TEnum, TEx>(DictionaryDao.GetAll<TEx>());
        }

        /// <summary>
        /// The DAO's list is returned directly.
        /// </summary>
        public IList<T> GetStrings<T>() where T : BaseDtoDictionaryItem
        {
            return DictionaryDao.GetAll<T>();
        }
    }
}
