/*
 * Base for stored entities: supplies an Id that starts at UnsavedId, a check that a DTO belongs to
 * this entity, and a helper that joins entity ids.
 */
using System;
using System.Collections;
using System.Text;
using Contracts.Attributes;
using Contracts.DTO;

namespace DB.Objects
{
    [Serializable]
	[RussianNames("Базовый объект", "Базовый объект для всех классов хранящихся в БД")]
	public abstract class StuderObject: IHasId
	{
		public const long UnsavedId = -1;

		[RussianNames("Ключ")]
		public virtual long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		private long id = UnsavedId;

		protected StuderObject()
		{
		}

		protected void CheckDtoId(IHasId dto)
		{
			// Throws ArgumentException when a DTO carrying a different Id is applied.
			if (Id != dto.Id)
			{
				throw new ArgumentException("Нам подсунули другое Dto");
			}
		}
		
		public static string IListToIds(IList list)
		{
			if (list.Count == 0)
			{
				throw new ArgumentException("Empty list for query", "list");
			}
			var str = new StringBuilder();
			// Every element must implement IHasId, otherwise the cast fails with
			// InvalidCastException.
			foreach (IHasId entity in list)
			{
				str.AppendFormat("{0},", entity.Id);
			}
			// Drops the trailing comma: ids 3 and 7 build "3,7," and return "3,7".
			return str.ToString(0, str.Length - 1);
		}
	}
}
