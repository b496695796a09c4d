/*
 * Reads FilialInfo links from both sides: GetForOu finds the single row whose ChildOu has the
 * given id, or null, and GetFilials lists every row whose ParentOu has it.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public class FilialInfoDao: BaseDao<FilialInfo>, IFilialInfoDao
  {
    public FilialInfo GetForOu(long ouId)
    {
      return session.CreateQuery("from FilialInfo fi where fi.ChildOu.Id=:ouId").SetParameter("ouId", ouId).UniqueResult<FilialInfo>();
    }

    public IList<FilialInfo> GetFilials(long ouId)
    {
      return session.CreateQuery("from FilialInfo fi where fi.ParentOu.Id=:ouId").SetParameter("ouId", ouId).List<FilialInfo>();
    }
  }
}
