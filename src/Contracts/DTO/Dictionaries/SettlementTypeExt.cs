// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип населенного пункта: городской ли он. Вызывается и как расширение
    /// (settlementType.IsCity()), и как SettlementTypeExt.IsCity(settlementType).
    /// </summary>
    public static class SettlementTypeExt
    {
        /// <summary>
        /// Город - только Town; незаданный тип - не город.
        /// </summary>
        public static bool IsCity(this SettlementType? settlementType)
        {
            return settlementType == SettlementType.Town;
        }
    }
}
