// ReSharper disable once CheckNamespace
namespace Contracts
{
    /// <summary>
    /// Проверка флагов уровня привилегии.
    /// </summary>
    public static class PrivilegeLevelExtensions
    {
        /// <summary>
        /// True when every flag of value is set in level.
        /// </summary>
        public static bool HasValue(this PrivilegeLevel level, PrivilegeLevel value)
        {
            return (level & value) == value;
        }
    }
}
