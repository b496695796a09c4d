/*
 * Queries Ukp records: it lists them for an Ou and checks whether a set of school classes is bound
 * to no Ukp or only to one given Ukp.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class UkpDao : BaseDao<Ukp>, IUkpDao
    {
        public IList<Ukp> GetUkps(long ouId)
        {
            // Uses a positional "?" parameter, bound by index 0.
            return
                session.CreateQuery("from Ukp f where f.Ou.Id = ?").SetParameter(0, ouId).List<Ukp>(); 
        }

        public bool AllClassesUnboundOrFromUkp(IList<DtoSchoolClass> classes, long ukpId)
        {
            if (classes.Count == 0)
            {
                return true;
            }
            var schoolClassIds = new List<long>();
            foreach (var dtoSchoolClass in classes)
            {
                schoolClassIds.Add(dtoSchoolClass.SchoolClassId);
            }

            // Finds each distinct Ukp that holds at least one of the given classes. If more than
            // one is found, the classes are split across Ukps and the result is false. If none is
            // found, all the classes are unbound and the result is true. A single Ukp passes only
            // if it is ukpId. For example, classes in Ukp 5 plus unbound ones, checked with ukpId
            // 5, give true.
            var ukpIds = session.CreateQuery(
                @"select distinct cc.Id
                          from Ukp cc, SchoolClass sc 
                         where sc in elements(cc.Classes) 
                        and sc.Id in (:idList)")
                .SetParameterList("idList", schoolClassIds.ToArray()).List<long>();

            if (ukpIds.Count > 1)
            {
                return false;
            }
            if (ukpIds.Count == 0)
            {
                return true;
            }
            return (ukpIds[0] == ukpId);
        }
    }
}
