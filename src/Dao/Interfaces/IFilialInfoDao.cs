/*
 * Base DAO for FilialInfo, plus two lookups by ouId: one record, or a list of filials.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IFilialInfoDao : IBaseDao<FilialInfo>
    {

        FilialInfo GetForOu(long ouId);

        IList<FilialInfo> GetFilials(long ouId);
    }
}
