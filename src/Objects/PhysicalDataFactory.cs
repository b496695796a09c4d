/*
 * Creates a PhysicalData with six nested type members, vision, speech defect, PT lesson group,
 * health group, bearing and hearing, each holding a new empty object so their fields can be set
 * directly.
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
  public class PhysicalDataFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new PhysicalData()
        {
          Vision = new VisionType(),
          SpeechDefect = new SpeechDefectType(),
          PTLessonGroup = new PTLessonGroupType(),
          HealthGroup = new HealthGroupType(),
          Bearing = new BearingType(),
          Hearing = new HearingType()
        };
    }
  }
}
