/*
 * Creates a Lesson with an empty Worker as Teacher plus empty SubjectHours and Subject objects, so
 * all three nested members accept field values immediately.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class LessonFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Lesson()
        {
          Teacher = new Worker(),
          SubjectHours = new SubjectHours(),
          Subject = new Subject()
        };
		}
  }
}
