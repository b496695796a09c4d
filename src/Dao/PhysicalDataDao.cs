/*
 * Lists one student's physical data records through a criteria join to Student that matches its
 * Id.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate.Criterion;

namespace DB.Dao
{
    public class PhysicalDataDao : BaseDao<PhysicalData>, IPhysicalDataDao
    {
        public IList<PhysicalData> GetForStudent(long studentId)
        {
            return CriteriaList(criteria => criteria.CreateCriteria("Student").Add(Restrictions.Eq("Id", studentId)));
        }
    }
}
