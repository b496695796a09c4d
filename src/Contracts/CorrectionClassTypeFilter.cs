using Contracts.DTO.Dictionaries;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts
{
    /// <summary>
    /// Отбор типов коррекционных классов по запрошенным группам здоровья.
    /// </summary>
    public static class CorrectionClassTypeFilter
    {
        /// <summary>
        /// True when the type belongs to at least one requested group.
        /// </summary>
        public static bool CheckCorrectionType(this CorrectionClassType type, bool includePhysically,
                                               bool includeMentally, bool includePsycho)
        {
            return includePhysically && type.IsPhysicallyRetarded()
                   || includeMentally && type.IsMentallyRetarded()
                   || includePsycho && type.IsPshycoRetarded();
        }
    }
}
