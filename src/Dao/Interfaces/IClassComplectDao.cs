/*
 * Class complect lookups: a check that classes are unbound or already in a complect, and the
 * complects of a study plan between two class types.
 */
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IClassComplectDao : IBaseDao<ClassComplect>
    {
        bool AllClassesUnboundOrFromComplect(IList<DtoSchoolClass> classes,long complectId);

        IList<ClassComplect> Get(long studyPlanId, ClassType min, ClassType max); 
    }
}
