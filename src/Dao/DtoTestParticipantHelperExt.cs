/*
 * Fills a participant helper's SchoolClass by loading it by SchoolClassId through the given
 * NHibernate session. A null helper or a null class id leaves everything unchanged.
 */
using NHibernate;
using NHibernate.Linq;

namespace DB.Dao
{
    public static class DtoTestParticipantHelperExt
    {
        public static void LoadSchoolClass(this DtoTestParticipantHelper helper, ISession session) 
        {
            if (helper != null && helper.SchoolClassId != null)
            {
                helper.SchoolClass = session.Get<DB.Objects.SchoolClass>(helper.SchoolClassId.Value);
            }
        }
    }
}
