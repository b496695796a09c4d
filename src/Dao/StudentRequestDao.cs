/*
 * Matches a portal request against stored students by full name and one identity document, running
 * a single HQL query and mapping each found student to a DtoRequestedStudent.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Portal;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Looks up students asked for from the portal.
    /// </summary>
    public class StudentRequestDao : BaseDao, IStudentRequestDao
    {
        /// <summary>
        /// The name parts are compared case-insensitively, series and number exactly; any document
        /// of the student may match.
        /// </summary>
        public IList<DtoRequestedStudent> Find(string family, string name, string surname, string seria, string number)
        {
            // The cross join with StudentDocument gives one row per matching document, so distinct
            // keeps a student whose documents repeat the series and number from appearing twice.
            // Columns are lowered in HQL and parameters by ToLower, so both sides compare in lower
            // case. A null name part throws before the query runs.
            return session.CreateQuery(@"select distinct s from Student s, StudentDocument sd
where sd in elements(s.Documents) and sd.Seria = :seria and sd.Number = :number
and lower(s.Person.Fio.Family) = :family and lower(s.Person.Fio.Name) = :name
and lower(s.Person.Fio.Surname) = :surname")
                .SetParameter("seria", seria)
                .SetParameter("number", number)
                .SetParameter("family", family.ToLower())
                .SetParameter("name", name.ToLower())
                .SetParameter("surname", surname.ToLower())
                .List<Student>()
                .Select(s => new DtoRequestedStudent
                                 {
                                     Id = s.Id,
                                     Fio = s.Person.Fio,
                                     BirthDate = s.Person.BirthDate,
                                     KiasuoCode = s.KiasuoCode
                                 })
                .ToList();
        }
    }
}
