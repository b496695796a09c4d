/*
 * Creates a TestParticipant with an empty EgeSubject, Test and StudentInClass attached, so all
 * three nested members accept field values immediately after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class TestParticipantFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new TestParticipant()
        {
          Subject = new EgeSubject(),
          Test = new Test(),
          StudentInClass = new StudentInClass()
        };
		}
  }
}
