/*
 * Creates a Rik83DataHelper with an empty StudyYear and an empty Worker attached, so both can be
 * filled right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class Rik83DataHelperFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Rik83DataHelper()
        {
          StudyYear = new StudyYear(),
          Worker    = new Worker()
        };
		}
  }
}
