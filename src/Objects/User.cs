using System.Collections.Generic;

namespace DB.Objects
{
    /// <summary>
    /// объект, представляет запись о пользователе - запись может быть связанна с сотрунником,
    /// а может быть и нет.
    /// даласс соответствует таблице STUDERUSER
    /// </summary>
    public class User : VersionedStuderObject
    {
        public virtual ApplicationServer ApplicationServer { get; set; }
        /// <summary>
        /// Имя пользователя. Должно использоваться практически из любого клиента
        /// для проверки возможности подключения пользователя и получения его полномочий
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// описание пользователя. Выводится только для чтения
        /// </summary>
        public virtual string Description { get; set; }
        /// <summary>
        /// набор ролей со ссылкой на валидность
        /// </summary>
        public virtual ISet<Role> Roles { get; set; }
        /// <summary>
        /// ссылка на объект сотрудник - может быть null, для пользователей
        /// не являющихся работниками ОУ
        /// </summary>
        public virtual Worker Worker { get; set; }

        /// <summary>
        /// Backing field. It can hold null, because the setter stores whatever it is given.
        /// </summary>
        private string password;

        /// <summary>
        /// Пароль пользователя.
        /// </summary>
        public virtual string Password
        {
            // Readers never see null. A missing password reads as an empty string, but the field
            // itself keeps the null.
            get { return password ?? string.Empty; }
            set { password = value; }
        }

        /// <summary>
        /// Defaults for a new user. The description is filled with placeholder text, and Roles
        /// starts as an empty set so that roles can be added without a null check.
        /// </summary>
        public User()
        {
            Description = "Описание отсутствует";
            Roles = new HashSet<Role>();
        }
    }
}
