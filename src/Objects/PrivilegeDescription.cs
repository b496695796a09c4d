/*
 * Pairs a Privilege with a description text and a PrivilegeLevel. Outside this assembly it cannot
 * be constructed: the internal constructor chains to the private one and then sets the level.
 * ToDto exports only the privilege and its description, not the level.
 */
using Contracts;
using Contracts.Attributes;

namespace DB.Objects
	{
	/// <summary>
	/// Описание привилегии
	/// </summary>
	[RussianNames("Описание привилегии")]
	public class PrivilegeDescription
		{
		public PrivilegeLevel PrivilegeLevel { get; set; }

		/// <summary>
		/// Привилегия
		/// </summary>
		[RussianNames("Привилегия")]
		public Privilege Privilege { get; private set; }

		/// <summary>
		/// Описание
		/// </summary>
		[RussianNames("Описание")]
		public string Description { get; private set; }


		private PrivilegeDescription(Privilege privilege, string description)
			{
			Description = description;
			Privilege = privilege;
			}

		internal PrivilegeDescription(Privilege privilege, string description, PrivilegeLevel privilegeLevel)
			: this(privilege, description)
			{
			PrivilegeLevel = privilegeLevel;
			}

		public DtoPrivilegeDescription ToDto()
			{
			return new DtoPrivilegeDescription(Privilege, Description);
			}
		}
	}
