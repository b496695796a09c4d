/*
 * Lookup-only access to privilege descriptions: one per Privilege, DTOs for an array of
 * privileges, or every description.
 */
using System.Collections.Generic;

using DB.Objects;
using Contracts;

namespace DB.Dao.Interfaces {
    public interface IPrivilegeDescriptionDao {   
        PrivilegeDescription Get(Privilege privilege);
        DtoPrivilegeDescription[] GetAll(Privilege[] privileges);
        IEnumerable<PrivilegeDescription> GetAll();
    }
}
