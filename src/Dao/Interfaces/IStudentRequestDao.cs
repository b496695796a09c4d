/*
 * Searches requested students by family, name, surname and document seria and number, and returns
 * DTO matches.
 */
using System.Collections.Generic;
using Contracts.DTO.Portal;
using DB.Objects;

namespace DB.Dao.Interfaces{

    public interface IStudentRequestDao  {

        IList<DtoRequestedStudent> Find(string family, string name, string surname, string seria, string number);
    }
}
