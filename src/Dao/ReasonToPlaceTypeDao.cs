/*
 * Finds the ReasonToPlaceType for a leaving reason and place pair. No match gives null, and more
 * than one makes UniqueResult throw.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate.Linq;

namespace DB.Dao
{
    public class ReasonToPlaceTypeDao : BaseDao<ReasonToPlaceType>, IReasonToPlaceTypeDao
    {
        public ReasonToPlaceType Get(LeavingReasonType reason, LeavingPlaceType place)
        {
            return session.CreateQuery(@"from ReasonToPlaceType rtp where rtp.LeavingReasonType = ? and rtp.LeavingPlaceType = ?").
                SetParameter(0, reason).SetParameter(1, place).UniqueResult<ReasonToPlaceType>();
        }
    }
}
