/*
 * Reads an organisation's stored property for the cell's year as a number, returning 0 when none
 * exists. SummAndDivideCell scales that number by a fixed divisor.
 */
using System;
using DB.Dao.Interfaces;
using Contracts.DTO.Dictionaries;
using NHibernate.Type;
using NHibernate;
using DB.Objects;

namespace DB.Reports2009.D9
{
    [Serializable]
    public class SummCell : D9Cell
    {
        public SummCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao)
            : base(yearId, propertyType, ouPropertyDao)
        {
        }

        public override double GetValue(Ou ou)
        {
            OuProperty value = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
            if (value == null)
                return 0;
            return value.GetDataAsDouble();
        }
    }

    [Serializable]
    public class SummAndDivideCell : SummCell
    {
        readonly double divideBy;

        public SummAndDivideCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao, double divideBy) : base(yearId, propertyType, ouPropertyDao)
        {
            this.divideBy = divideBy;
        }

        public override double GetValue(Ou ou)
        {
            // For example, 150 with divideBy 100 gives 1.5. A missing property gives 0. With
            // divideBy 0 the double division does not throw but yields NaN for 0 and infinity
            // otherwise.
            return base.GetValue(ou)/divideBy;
        }
    }
}
