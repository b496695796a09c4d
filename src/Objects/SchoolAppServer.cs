using System.Collections.Generic;
using Contracts.Attributes;

namespace DB.Objects
	{
	/// <summary>
	/// Школьный уровень
	/// </summary>
	[RussianNames("Школьный уровень")]
	public class SchoolAppServer : ApplicationServer
		{
		/// <summary>
		/// Школы
		/// </summary>
		[RussianNames("ОУ")]
		public virtual IList<Ou> Schools { get; set; }
		}
	}
