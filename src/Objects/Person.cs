/*
 * Represents a person with birth date, birth place, name and sex. It exposes long and short name
 * forms that fall back to fixed text when no Fio is set.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	/// <summary>
	/// Человек, представленный в системе
	/// </summary>
	[RussianNames("Человек", "")]
	[Component]
	public class Person : VersionedStuderObject
	{
		[RussianNames("Дата рождения", "")]
		public virtual DateTime? BirthDate { get; set; }

		[RussianNames("Место рождения", "")]
		public virtual String BirthPlace { get; set; }

		[RussianNames("ФИО", "ФИО человека")]
		public virtual Fio Fio { get; set; }

		[RussianNames("Пол")]
		public virtual Sex? Sex { get; set; }

		#region ctors
		public Person()
		{
		}

        /// <summary>
        /// Stores the given Fio reference as is. A null is accepted, and the name properties then
        /// return the fallback text.
        /// </summary>
        public Person(Fio fio)
        {
            Fio = fio;
        }
		#endregion

		/// <summary>
		/// Delegates to Fio.LongFio and returns the fallback string instead of throwing when Fio is
		/// null. ShortFio below follows the same rule.
		/// </summary>
		public virtual String LongFio
		{
			get
			{
				if (Fio == null)
					return "нет ФИО";
				return Fio.LongFio;
			}
		}

		public virtual String ShortFio
		{
			get
			{
				if (Fio == null)
					return "нет ФИО";
				return Fio.ShortFio;
			}
		}
	}
}
