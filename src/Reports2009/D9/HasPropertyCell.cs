/*
 * Turns an organisation's stored property for the cell's year into a yes/no count. It returns 1
 * when the property exists with a nonzero value, and 0 when the property is missing or zero.
 */
using System;
using DB.Dao.Interfaces;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Reports2009.D9
{
    [Serializable]
    public class HasPropertyCell : D9Cell
    {
        public HasPropertyCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao) : base(yearId, propertyType, ouPropertyDao)
        {

        }

        public override double GetValue(Ou ou)
        {
            OuProperty value = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
            if (value != null)
                return value.GetDataAsDouble() == 0 ? 0 : 1;
            return 0;
        }
    }
}
