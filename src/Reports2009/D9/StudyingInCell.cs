/*
 * Counts students at a fixed date in organisations whose stored property for the cell's year is
 * present and nonzero. Every other organisation contributes 0.
 */
using System;
using DB.Dao.Interfaces;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Reports2009.D9
{
    [Serializable]
    public class StudyingInCell : D9Cell
    {
        private readonly DateTime date;
        private readonly IOuDao ouDao;

        public StudyingInCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao, IOuDao ouDao, DateTime date)
            : base(yearId, propertyType, ouPropertyDao)
        {
            this.ouDao = ouDao;
            this.date = date;
        }

        public override double GetValue(Ou ou)
        {
            OuProperty value = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
            // A missing property and a zero value both yield 0, so the student count is only
            // queried for flagged organisations.
            if (value != null && value.GetDataAsDouble() != 0)
                return ouDao.GetCountOfStudentsInOu(ou.Id, date);

            return 0;
        }
    }
}
