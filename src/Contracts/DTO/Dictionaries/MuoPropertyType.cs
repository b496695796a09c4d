// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип свойства паспорта МОУО (MuoProperty.MuoPropertyType, справочник MuoPropertyTypeEx).
    /// </summary>
    public enum MuoPropertyType
    {
        /// <summary>Межшкольные учебные комбинаты: в городе.</summary>
        QuantityOfMIKComb,

        /// <summary>Межшкольные учебные комбинаты: в сельской местности.</summary>
        QuantityOfMIKCombInVillage,

        ProductionCircumstanceAndArealCount,

        VillageProductionCircumstanceAndArealCount,

        WorkshopCount,

        VillageWorkshopCount,

        ProductionBrigadeCount,

        VillageProductionBrigadeCount,

        /// <summary>Строка 68 отчёта Д-4 (строковое значение).</summary>
        MuoLineStringValue68
    }
}
