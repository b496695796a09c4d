/*
 * Creates each Achievement with Action, Result and Level already holding empty objects, so their
 * nested fields can be assigned without null checks.
 */
using System;
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class AchievementFactory : IObjectFactory
  {
    /// <summary>
    /// Both arguments are ignored; the result is always an Achievement.
    /// </summary>
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Achievement()
        {
          Action = new ActionType(),
          Result = new AchievementResultType(),
          Level = new AchievementLevelType()
        };
		}
  }
}
