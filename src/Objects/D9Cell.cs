using System;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;

namespace DB.Objects
{
    /// <summary>
    /// Base of the D-9 report cells: one value per school, read from the school's property of the
    /// given type for the given study year.
    /// </summary>
    [Serializable]
    public abstract class D9Cell
    {
        protected readonly long yearId;
        protected readonly OuPropertyType propertyType;
        protected readonly IOuPropertyDao ouPropertyDao;

        protected D9Cell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao)
        {
            this.yearId = yearId;
            this.propertyType = propertyType;
            this.ouPropertyDao = ouPropertyDao;
        }

        /// <summary>
        /// The cell's value for one school.
        /// </summary>
        public abstract double GetValue(Ou ou);
    }
}
