/*
 * Creates a MilitaryRegistration with an empty Worker and an empty AttitudeToMilitary in place, so
 * both nested members can be filled directly; the typeAccessor and context parameters go unused.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Components;

namespace DB.Objects
{
  public class MilitaryRegistrationFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new MilitaryRegistration()
        {
          Worker = new Worker(),
          AttitudeToMilitary = new AttitudeToMilitary()          
        };
		}
  }
}
