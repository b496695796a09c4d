/*
 * Builds whatever type the accessor describes, casts it to ApplicationServer and attaches an empty
 * ApplicationServer as its Parent.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
	public class ApplicationServerFactory: IObjectFactory
  {
		public object CreateInstance( BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context )
    {
      // The cast throws InvalidCastException if the accessor's type is not an ApplicationServer.
      var server = (ApplicationServer)typeAccessor.CreateInstance();
      server.Parent = new ApplicationServer();
      return server;
    }
	}
}
