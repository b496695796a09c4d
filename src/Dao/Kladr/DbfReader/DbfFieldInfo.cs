namespace DB.Dao.Kladr.DbfReader
{
  /// <summary>
  /// Class contains dbf database structure information.
  /// </summary>
  public class DbfFieldInfo
  {
    /// <summary>
    /// Field Name
    /// </summary>
    public string Name;

    /// <summary>
    /// Field Type
    /// </summary>
    public string Type;

    /// <summary>
    /// Field size.
    /// </summary>
    public byte Size;

    /// <summary>
    /// Offset to data record.
    /// </summary>
    public int Offset;
  }
}
