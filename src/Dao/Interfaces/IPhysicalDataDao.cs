using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Body measurement records of students.
    /// </summary>
    public interface IPhysicalDataDao : IBaseDao<PhysicalData>
    {
        /// <summary>
        /// Подучить антопометрические данные для ученика
        /// </summary>
        IList<PhysicalData> GetForStudent(long studentId);
    }
}
