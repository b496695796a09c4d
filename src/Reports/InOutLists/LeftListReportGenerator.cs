/*
 * Produces the list of students who left the given schools by a leave order dated within a period,
 * with each student's class, order, and leaving place and reason. GetLeftList loads the matching
 * enrolment, class and order records in one query. For beginner schools it then removes students
 * that a move-to-next-class order sent out in the same period. Each remaining record becomes a
 * DTO, with dictionary lookups for place and reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.InOutLists;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;
using NHibernate.Linq;

namespace DB.Reports.InOutLists
{
    public class LeftListReportGenerator : ReportGenerator, IPeriodReportGenerator
    {
        public IDictionaryDao DictionaryDao { private get; set; }

        protected override Contracts.DTO.Reports.DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            return Generate(notVerifiedOuList, year.Period.BeginDate.Value, year.Period.EndDate.Value);
        }

        public Contracts.DTO.Reports.DtoReport Generate(IList<Ou> ouList, DateTime beginDate, DateTime endDate)
        {
            var res = new LeftListReportData
            {
                Title = ouList.Count == 1 ? ouList[0].OuName : "Районный отчет",
                BeginDate = beginDate,
                EndDate = endDate
            };

            if (ouList.Count == 0)
            {
                return res;
            }

            res.Students = GetLeftList(ouList, res.BeginDate, res.EndDate);
            return res;
        }

        public IList<DtoLeftStudent> GetLeftList(IList<Ou> ous, DateTime beginDate, DateTime endDate)
        {
            var students = new List<DtoLeftStudent>();

            // Each row pairs a school enrolment closed by a leave order with that order, and with
            // the student's class record closed by the same order. The date bounds are inclusive,
            // and rows come sorted by school code, then family name. The select yields sio, ord,
            // sic, so indices 0, 2 and 1 are reordered to fit the LeaveInfo constructor.
            var stosAndSi =
                    session.CreateQuery(
                        "select sio, ord, sic from StudentInOu sio, StudentInClass sic, LeaveOuOrder ord\r\n" +
                        @"where sio.Ou.Id in (:ou) and sio.OrderOut.OrderInfo.OrderType = :type 
and sio.OrderOut.Id = ord.Id 
and sio.Student= sic.Student
and sic.OrderOut.Id = sio.OrderOut.Id
and sio.OrderOut.OrderInfo.OrderDate between :beginDate and :endDate order by sio.Ou.KiasuoCode, 
sio.Student.Person.Fio.Family")
                    .SetParameter("type", OrderType.LeaveOrder)
                    .SetParameter("beginDate", beginDate)
                    .SetParameter("endDate", endDate)
                    .SetParameterList("ou", ous.Select(ou => ou.Id).ToList())
                    .List<object[]>()
                    .Select(o => new LeaveInfo<StudentInOu, StudentInClass, LeaveOuOrder>((StudentInOu)o[0], (StudentInClass)o[2], (LeaveOuOrder)o[1]));

            // Maps the place and reason enums to their dictionary entries, loaded once for the
            // whole list rather than per student.
            var leavingPlaces = new EnumDict<LeavingPlaceType, LeavingPlaceTypeEx>(DictionaryDao.GetAll<LeavingPlaceTypeEx>());
            var leavingReasons = new EnumDict<LeavingReasonType, LeavingReasonTypeEx>(DictionaryDao.GetAll<LeavingReasonTypeEx>());

            // Students sent to class type Out by a move-to-next-class order at a beginner school
            // in the same period are removed from the leave rows. The match is by student id,
            // whichever school the leave row belongs to.
            IEnumerable<Ou> baseSchools = ous.Where(ou => ou.IsBeginnerSchool()).Select(ou=>ou);
            if (baseSchools.Any())
            {
                IList<long> leftStudentIds = session.CreateQuery(" select sto.Student.Id from StudentToOrder sto, MoveToNextClassOrder mn\r\n" +
                                                                 @" where
sto.Order.Id = mn.Id and
sto.Order.OrderInfo.OrderDate between :bDate and :eDate and                                
sto.Order.OrderInfo.Ou.Id in(:ouId) and
mn.NewClassType = :classType")
                .SetParameter("classType", ClassType.Out)
                .SetParameter("bDate", beginDate)
                .SetParameter("eDate", endDate)
                .SetParameterList("ouId", baseSchools.Select(o => o.Id).ToList())
                .List<long>();

                stosAndSi = stosAndSi.Where(t => !leftStudentIds.Contains(t.Sic.Student.Id));
            }

            foreach (var t in stosAndSi)
            {
                // Class shows the numeric class type of the enrolment's last class, or "-" when
                // there is none; Paralell shows the class record's type. LeavingDate reads the
                // order date's Value, so every order here must have a date.
                var dto = new DtoLeftStudent
                {
                    BirthDate = t.Sto.Student.Person.BirthDate,
                    Fio = t.Sto.Student.Person.LongFio,
                    Class = t.Sto.LastClass != null ? ((int) t.Sto.LastClass.ClassType).ToString() : "-",
                    Paralell = ((int) t.Sic.ClassType).ToString(),
                    LeavingDate = t.OrderOut.OrderInfo.OrderDate.Value,
                    OrderNumber = t.OrderOut.OrderInfo.Number,
                    OuName = t.Sto.Ou.OuShortName,
                    LeavingAddress = t.OrderOut.LeavingAddress,
                    LeavingPlace = leavingPlaces[t.OrderOut.ReasonToPlace.LeavingPlaceType],
                    LeavingReason = leavingReasons[t.OrderOut.ReasonToPlace.LeavingReasonType]
                };

                students.Add(dto);
            }

            return students;
        }
    }
}
