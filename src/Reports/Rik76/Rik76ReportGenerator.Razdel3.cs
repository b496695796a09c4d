using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Rik76;

namespace DB.Reports.Rik76
{
    public partial class Rik76ReportGenerator
    {
        /// <summary>
        /// Orders that move a pupil to the next class.
        /// </summary>
        private static readonly OrderType[] nextClassOrders = new[]
        {
            OrderType.StudentMovingNext, OrderType.StudentMovingNext2
        };

        /// <summary>
        /// Orders that move a pupil to the next class or finish the basic school.
        /// </summary>
        private static readonly OrderType[] nextClassOrBasicOuOrders = new[]
        {
            OrderType.EduOuIncomplete2, OrderType.EduOuIncomplete2V2, OrderType.EduOuIncomplete3,
            OrderType.StudentMovingNext, OrderType.StudentMovingNext2
        };

        /// <summary>
        /// Orders that move a pupil to the next class or finish the full school.
        /// </summary>
        private static readonly OrderType[] nextClassOrFullOuOrders = new[]
        {
            OrderType.EduOuFinish, OrderType.EduOuFinish2, OrderType.EduOuFinish3,
            OrderType.StudentMovingNext, OrderType.StudentMovingNext2
        };

        /// <summary>
        /// Results of the previous study year for common schools: the pupils of last year's day
        /// classes without a correction type who were moved to the next class, or finished the
        /// basic (grades 5-9) or the full (grades 10-12) school. Institutions without a study plan
        /// for the previous year contribute nothing.
        /// </summary>
        private List<Rik76Info> GetRazdel3()
        {
            var classTypeEvaluator = new Rik76T1Evaluator("", "", IsCommonOu);
            var result = new List<Rik76Info>();
            var rik76_1 = new Rik76Info { TypeOfOu = "1-3 (4) и подготовительные классы", NumberOfRow = "01" };
            var rik76_2 = new Rik76Info { TypeOfOu = "5-9 классы", NumberOfRow = "02" };
            var rik76_3 = new Rik76Info { TypeOfOu = "из них 9 класс", NumberOfRow = "03" };
            var rik76_4 = new Rik76Info { TypeOfOu = "10-11 (12) классы", NumberOfRow = "04" };
            foreach (var ou in classTypeEvaluator.Filter(ouList))
            {
                var lastStudyPlan = lastYear == null ? null : StudyPlanService.Get(ou.Id, lastYear.Id);
                if (lastStudyPlan == null)
                {
                    log.Fatal(String.Format("Не найден предыдущий учебный план для {0}", ou.KiasuoCode));
                    continue;
                }

                AddQuant(rik76_1, ou, GetMovedStudentsCount(lastStudyPlan, ClassType.Preschool, ClassType.Forth, nextClassOrders));
                AddQuant(rik76_2, ou, GetMovedStudentsCount(lastStudyPlan, ClassType.Fifth, ClassType.Ninth, nextClassOrBasicOuOrders));
                AddQuant(rik76_3, ou, GetMovedStudentsCount(lastStudyPlan, ClassType.Ninth, ClassType.Ninth, nextClassOrBasicOuOrders));
                AddQuant(rik76_4, ou, GetMovedStudentsCount(lastStudyPlan, ClassType.Tenth, ClassType.Twelveth, nextClassOrFullOuOrders));
            }
            result.Add(rik76_1);
            result.Add(rik76_2);
            result.Add(rik76_3);
            result.Add(rik76_4);
            return result;
        }

        /// <summary>
        /// Pupils of the plan's day classes without a correction type, in the grade range, whose
        /// placement was closed by a not cancelled order of one of the given types.
        /// </summary>
        private int GetMovedStudentsCount(DtoStudyPlan studyPlan, ClassType beginClass, ClassType endClass, OrderType[] orderTypes)
        {
            var query = session.CreateQuery(@"select count(sic.Id) from StudentInClass sic
                    where sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                    sic.SchoolClass.ClassType>=:beginClass and sic.SchoolClass.ClassType<=:endClass and
                    sic.SchoolClass.EducationFormType = 0 and
                    sic.SchoolClass.CorrectionType is null and
                    sic.OrderOut.OrderInfo.OrderType in (:orderTypes) and
                    sic.OrderOut.OrderInfo.CancelledBy is null")
                .SetParameter("studyPlanId", studyPlan.Id)
                .SetParameter("beginClass", beginClass)
                .SetParameter("endClass", endClass)
                .SetParameterList("orderTypes", orderTypes);
            return Convert.ToInt32(query.UniqueResult());
        }
    }
}
