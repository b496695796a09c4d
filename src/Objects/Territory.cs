/*
 * Maps the Territory table onto text, short text, inner id, main application server id and EGE_UID
 * columns.
 */
using System;
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using Contracts.Attributes;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  /// <summary>
  /// The class-level MapField binds column School_App_Server_ID to the nested member path
  /// ApplicationServer.Id, not to a property declared here.
  /// </summary>
  [TableName("Territory"), RussianNames("Административно-территориальная единица","")]
  [MapField("School_App_Server_ID", "ApplicationServer.Id")]
  public class Territory : StuderObject
  {
    
    [MapField("TEXT")]
    public virtual String Text { get; set; }
    [MapField("SHORT_TEXT")]
    public virtual string ShortText { get; set; }
    [MapField("INNER_ID")]
    public virtual Int32 InnerId { get; set; }
    /// <summary>
    /// Reads MAIN_APP_SERVER_ID as a plain Int32, separate from the School_App_Server_ID mapping
    /// above.
    /// </summary>
    [MapField("MAIN_APP_SERVER_ID")]
    public virtual Int32 AppServerId { get; set; }
    [MapField("EGE_UID")]
    public virtual String EgeUid { get; set; }
    }
}
