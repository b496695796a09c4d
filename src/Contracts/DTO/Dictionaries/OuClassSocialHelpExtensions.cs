// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Проверка типа ОУ: учреждение для детей, нуждающихся в психолого-педагогической и
    /// медико-социальной помощи.
    /// </summary>
    public static class OuClassSocialHelpExtensions
    {
        /// <summary>
        /// True for the type whose kinds are the PMSC centres (Ou.IsCorrectionSchool excludes
        /// exactly those kinds of OuClass.Preschool).
        /// </summary>
        public static bool IsSocialHelpSchool(this OuClass ouClass)
        {
            return ouClass == OuClass.Preschool;
        }

        /// <summary>
        /// A passport without a type is not such a school.
        /// </summary>
        public static bool IsSocialHelpSchool(this OuClass? ouClass)
        {
            return ouClass.HasValue && ouClass.Value.IsSocialHelpSchool();
        }
    }
}
