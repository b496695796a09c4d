/*
 * Maps rows of STUDENT_IN_PROFILE, each pairing one StudentInClass with one ProfileGroup through
 * their ids.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using Contracts.Attributes;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  [TableName("STUDENT_IN_PROFILE"), RussianNames("Ученик в профильной группе")]

  public partial class StudentInProfile : StuderObject
  {
    
    [MapField("STUDENT_IN_CLASS_ID")]
    public virtual long StudentInClassId { get; set; }
    /// <summary>
    /// Resolved by matching StudentInClassId against the associated object's Id, so this and
    /// StudentInClassId must refer to the same row.
    /// </summary>
    [Association(ThisKey="StudentInClassId", OtherKey="Id")]
    public virtual StudentInClass StudentInClass { get; set; }
    [MapField("PROFILE_GROUP_ID")]
    public virtual long ProfileGroupId { get; set; }
    /// <summary>
    /// Resolved the same way, from ProfileGroupId to the group's Id.
    /// </summary>
    [Association(ThisKey="ProfileGroupId", OtherKey="Id")]
    public virtual ProfileGroup ProfileGroup { get; set; }
  }
  
}
