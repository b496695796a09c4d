using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.School83
{
    /// <summary>
    /// Расширения группы должностей для отчетов по кадрам.
    /// </summary>
    public static class JobGroupTypeExtensions
    {
        /// <summary>
        /// True for management posts: directors and their deputies (Director, Rukovoditel) and
        /// the head of the library (ZavLib). RIK-83 excludes ZavLib from some director checks
        /// by hand, so ZavLib must count here.
        /// </summary>
        public static bool IsDirector(this JobGroupType jobGroup)
        {
            return jobGroup == JobGroupType.Director || jobGroup == JobGroupType.Rukovoditel ||
                   jobGroup == JobGroupType.ZavLib;
        }
    }
}
