// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Пользователь. Константы - учётная запись и роль администратора ОУ, создаваемые при выгрузке базы.
    /// </summary>
    public static class DtoUser
    {
        /// <summary>
        /// Имя пользователя-администратора и имя его роли по умолчанию.
        /// </summary>
        public const string AdminRoleName = "Администратор";

        public const string AdminDescription = "Администратор ОУ";
    }
}
