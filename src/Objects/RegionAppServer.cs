using Contracts.Attributes;

namespace DB.Objects
	{
	/// <summary>
	/// Районный уровень
	/// </summary>
	[RussianNames("Районный уровень")]
	public class RegionAppServer : ApplicationServer
		{

		}
	}
