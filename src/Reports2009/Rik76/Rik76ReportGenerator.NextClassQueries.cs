using Contracts.DTO.Dictionaries;
using DB.Objects;
using NHibernate;

namespace DB.Reports2009.Rik76
{
    public partial class Rik76ReportGenerator
    {
        /// <summary>
        /// GetQuery for the pupils of the previous year who left their class by a not cancelled
        /// order moving them to the next class. The caller sets "ous", "ctFrom" and "ctTo".
        /// </summary>
        private IQuery GetQueryNextClass(StudyYear prevYear)
        {
            return GetQuery(prevYear)
                .SetParameterList("types", new[] { OrderType.StudentMovingNext, OrderType.StudentMovingNext2 });
        }

        /// <summary>
        /// As GetQueryNextClass, but also counts pupils who finished basic school (the three
        /// incomplete-school order types).
        /// </summary>
        private IQuery GetQueryNextClassOrFromBasicOu(StudyYear prevYear)
        {
            return GetQuery(prevYear)
                .SetParameterList("types", new[]
                                               {
                                                   OrderType.EduOuIncomplete2, OrderType.EduOuIncomplete2V2, OrderType.EduOuIncomplete3,
                                                   OrderType.StudentMovingNext, OrderType.StudentMovingNext2
                                               });
        }

        /// <summary>
        /// As GetQueryNextClass, but also counts pupils who finished full secondary school (the
        /// three finish-of-school order types).
        /// </summary>
        private IQuery GetQueryNextClassOrFromFullOu(StudyYear prevYear)
        {
            return GetQuery(prevYear)
                .SetParameterList("types", new[]
                                               {
                                                   OrderType.EduOuFinish, OrderType.EduOuFinish2, OrderType.EduOuFinish3,
                                                   OrderType.StudentMovingNext, OrderType.StudentMovingNext2
                                               });
        }
    }
}
