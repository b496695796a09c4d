using System;
using System.Text;

namespace DB.Dao.Kladr.DbfReader
{
  /// <summary>
  /// Data record.
  /// </summary>
  public class DbfRecord
  {
    private readonly byte[] data;

    /// <summary>
    /// Create record.
    /// </summary>
    /// <param name="data">Data.</param>
    public DbfRecord(byte[] data)
    {
      this.data = data;
    }

    /// <summary>
    /// Stite true if record is deleted;
    /// </summary>
    public bool IsDeleted
    {
      // A leading asterisk byte marks a deleted DBF record.
      get { return data[0] == 0x2a; }
    }
    
    /// <summary>
    /// Get field value as string.
    /// </summary>
    /// <param name="field">Field.</param>
    /// <returns>Values.</returns>
    public string GetString(DbfFieldInfo field)
    {
      // Field offsets skip the deletion-flag byte, hence the plus one; text is decoded with code
      // page 866.
      return Encoding.GetEncoding(866).GetString(data, field.Offset + 1, field.Size);
    }

    public int GetInt(DbfFieldInfo field)
    {
      // Throws FormatException on blank or non-numeric field text.
      return Convert.ToInt32(GetString(field));
    }
  }
}
