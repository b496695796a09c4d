/*
 * Gives Job entities the generic BaseDao operations behind IJobDao and adds no members.
 */
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public class JobDao : BaseDao<Job>, IJobDao
  {
  }
}
