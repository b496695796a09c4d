using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Reports.GraduatesDistribution
{
    /// <summary>
    /// The graduates of each school level: those on the out-orders of the basic (9-year) or the
    /// full (11-year) school, and what they do after it.
    /// </summary>
    public partial class GraduatesDistributionReportGenerator
    {
        /// <summary>
        /// Out-orders of the basic school: with a certificate, as an external student, or with a
        /// report card (spravka).
        /// </summary>
        private static readonly OrderType[] baseSchoolOrderTypes = new[]
        {
            OrderType.BasicShoolOutOrder,
            OrderType.BasicSchoolExternOutOrder,
            OrderType.SpravkaBasicSchoolOutOrder
        };

        /// <summary>
        /// Out-orders of the full school, the same three kinds.
        /// </summary>
        private static readonly OrderType[] fullSchoolOrderTypes = new[]
        {
            OrderType.FullSchoolOutOrder,
            OrderType.FullSchoolExternOutOrder,
            OrderType.SpravkaFullSchoolOutOrder
        };

        /// <summary>
        /// The after-basic-school activity of each basic school graduate who has one recorded.
        /// </summary>
        private IList<AfterSchool> GetAfterBaseSchoolActivities(long ouId, long studyYearId)
        {
            return GetAfterSchoolActivities(ouId, studyYearId, "AfterBasicSchoolActivity", baseSchoolOrderTypes);
        }

        private long GetAfterBaseSchoolActivitiesTotal(long ouId, long studyYearId)
        {
            return GetAfterSchoolActivitiesTotal(ouId, studyYearId, baseSchoolOrderTypes);
        }

        /// <summary>
        /// The after-full-school activity of each full school graduate who has one recorded.
        /// </summary>
        private IList<AfterSchool> GetAfterFullSchoolActivities(long ouId, long studyYearId)
        {
            return GetAfterSchoolActivities(ouId, studyYearId, "AfterFullSchoolActivity", fullSchoolOrderTypes);
        }

        private long GetAfterFullSchoolActivitiesTotal(long ouId, long studyYearId)
        {
            return GetAfterSchoolActivitiesTotal(ouId, studyYearId, fullSchoolOrderTypes);
        }
    }
}
