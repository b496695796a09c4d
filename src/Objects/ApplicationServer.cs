using System.Collections.Generic;
using System.Linq;
using Contracts.Attributes;

namespace DB.Objects
{
	/// <summary>
	/// Сервер приложения: узел иерархии центр - район - школа. Подкласс хранится в Discriminator.
	/// </summary>
	[RussianNames("Сервер приложения", "")]
	public class ApplicationServer : StuderObject
	{
		[RussianNames("Код")]
		public virtual string Code { get; set; }

		[RussianNames("Наименование")]
		public virtual string Name { get; set; }

		/// <summary>
		/// Servers grouped together share one code; empty when the server is in no group.
		/// </summary>
		public virtual string GroupCode { get; set; }

		public virtual bool IsGroupMaster { get; set; }

		/// <summary>
		/// Set when the server's database must be extracted again.
		/// </summary>
		public virtual bool NeedExtract { get; set; }

		public virtual string Discriminator { get; set; }

		[RussianNames("Вышестоящий сервер")]
		public virtual ApplicationServer Parent { get; set; }

		[RussianNames("Подчиненные серверы")]
		public virtual IList<ApplicationServer> Children { get; set; }

		/// <summary>
		/// Ids of every server below this one, children first, then their children.
		/// </summary>
		public virtual IList<long> GetChildServerIds()
		{
			var children = Children ?? new List<ApplicationServer>();
			return children.Select(c => c.Id).Concat(children.SelectMany(c => c.GetChildServerIds())).ToList();
		}
	}
}
