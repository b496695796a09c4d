using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;

namespace DB.Reports.StudentTabel
{
    public partial class StudentTabelReportGenerator
    {
        /// <summary>
        /// Builds the record sheet of one pupil for one study year. The pupil's last class
        /// placement in that year gives the class and its study period type; without one the
        /// period type defaults to quarters. The outcome of the year comes from the newest
        /// promotion or repeat-year order of the year.
        /// </summary>
        public StudentTabelReport Generate(long studentId, long studyYearId)
        {
            StudyYear year = StudyYearDao.Get(studyYearId);
            StudentInClass studentInClass = StudentInClassDao.GetAllForStudent(studentId)
                .Where(t => t.SchoolClass != null && t.SchoolClass.StudyPlan.StudyYear.Id == studyYearId)
                .OrderBy(t => t.Period.BeginDate)
                .LastOrDefault();
            Student student = studentInClass != null ? studentInClass.Student : StudentDao.Get(studentId);
            StudyPeriodType studyPeriodType = studentInClass != null
                                                  ? studentInClass.SchoolClass.StudyPeriodType
                                                  : StudyPeriodType.Quarter;

            var report = new StudentTabelReport
                             {
                                 Fio = student.Person.Fio,
                                 ClassText = studentInClass.GetClassText(),
                                 StudyYear = string.Format("{0}/{1}", year.YearNumber, year.YearNumber + 1),
                                 Lines = GetMarks(studentId, studyYearId, studyPeriodType).ToList(),
                                 YearResult = string.Empty,
                                 OrderNumber = string.Empty,
                                 OrderDate = string.Empty
                             };

            var orderInfo = GetOrderInfo(studyYearId, studentId, OrderType.StudentMovingNext, OrderType.StudentOstavlenNaVtoroyGod);
            if (orderInfo != null)
            {
                if (orderInfo.OrderType == OrderType.StudentMovingNext)
                {
                    // The promotion order names the class the pupil moves to.
                    var order = OrderDao.Get<MoveToNextClassOrder>(orderInfo.Id);
                    report.YearResult = order != null
                                            ? string.Format("переведен в {0} класс", order.NewClassType.GetText())
                                            : "переведен";
                }
                else
                {
                    report.YearResult = "оставлен на повторный год обучения";
                }
                report.OrderNumber = orderInfo.Number;
                report.OrderDate = orderInfo.OrderDate.HasValue ? orderInfo.OrderDate.Value.ToShortDateString() : string.Empty;
            }
            return report;
        }
    }
}
