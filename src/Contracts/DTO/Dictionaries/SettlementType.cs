// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип населённого пункта ОУ (OuPassport.SettlementType).
    /// </summary>
    public enum SettlementType
    {
        /// <summary>Город.</summary>
        Town,

        /// <summary>Сельский населённый пункт.</summary>
        Village
    }
}
