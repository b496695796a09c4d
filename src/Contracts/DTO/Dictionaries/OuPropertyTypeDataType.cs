// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип значения показателя паспорта ОУ.
    /// </summary>
    public enum OuPropertyTypeDataType
    {
        /// <summary>
        /// Наличие: "нет" или количество.
        /// </summary>
        Available,

        /// <summary>
        /// Да/нет.
        /// </summary>
        YesOrNo
    }
}
