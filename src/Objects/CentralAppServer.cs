/*
 * Marks the central-level application server; adds nothing to ApplicationServer.
 */
using Contracts.Attributes;

namespace DB.Objects
{
	[RussianNames("Центральный уровень", "")]
	public class CentralAppServer: ApplicationServer
	{

		
	}
}
