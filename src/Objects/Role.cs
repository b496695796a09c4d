using Contracts;
using Contracts.Utils;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
	{
	/// <summary>
	/// Роль
	/// </summary>
	public class Role : VersionedStuderObject
		{
		/// <summary>
		/// Привилегии
		/// </summary>
		public virtual ISet<Privilege> Privileges { get; set; }

		/// <summary>
		/// Наименование
		/// </summary>
		public virtual string Name { get; set;}

		/// <summary>
		/// Описание
		/// </summary>
		public virtual string Description { get; set;}

		/// <summary>
		/// Устанавливается для ролей, создаваемых при установки, чтобы их нельзя было редактировать
		/// </summary>
		public virtual bool IsDefault { get; set; }

		public virtual Objects.ApplicationServer ApplicationServer { get; set; }

        public virtual RoleVisibility RoleVisibility { get; set; }

		/// <summary>
		/// A new role starts with a placeholder description and an empty privilege set, so
		/// Privileges is never null until it is assigned.
		/// </summary>
		public Role()
			{
			Description = "Описание отсутствует";
			Privileges = new HashSet<Privilege>();
			}
		}
	}
