using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Xsd;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator
    {
        /// <summary>
        /// Full-school graduates of the previous year who leave an evening school or an evening
        /// class: attestats, medals and graduates without an attestat (AppendFullStudent). A
        /// graduate with a full attestat also counts as having finished the last class.
        /// </summary>
        private void FillExtraLines(Ou ou, SV1Data result)
        {
            var orders = GetPrevYearOrders(ou, result, OrderType.FullSchoolOutOrder, OrderType.GraduateExtern,
                                           OrderType.GraduateWithoutAttestat);
            foreach (var orderInfo in orders)
            {
                foreach (var studentInOu in GetEveningLeavers(orderInfo))
                {
                    AppendFullStudent(studentInOu.Student, result, ou, orderInfo);
                    if (studentInOu.LastClass != null && HasFullAttestat(result, studentInOu.Student, ou))
                        AddLeavingStudent(result.Table4, studentInOu.LastClass.ClassType);
                }
            }
        }

        /// <summary>
        /// Students moved to the next class in the previous year count as having finished the
        /// class they left (the old class of the order).
        /// </summary>
        private void FillMoveToNextClass(Ou ou, SV1Data result)
        {
            foreach (var orderInfo in GetPrevYearOrders(ou, result, OrderType.StudentMovingNext))
            {
                var order = OrderDao.Get<MoveToNextClassOrder>(orderInfo.Id);
                if (order == null)
                    continue;
                var moved = MovedFromEveningClassOrSchoolCount(ou, orderInfo);
                for (long i = 0; i < moved; i++)
                    AddLeavingStudent(result.Table4, order.OldClassType);
            }
        }

        /// <summary>
        /// Basic-school graduates of the previous year leaving an evening school or class. Only
        /// those whose graduate documents are filled in are counted; externs count in their own
        /// field and in the total, as for full-school graduates.
        /// </summary>
        private void FillBaseGraduateStudents(Ou ou, SV1Data result)
        {
            var orders = GetPrevYearOrders(ou, result, OrderType.BasicShoolOutOrder, OrderType.BasicSchoolExternOutOrder);
            foreach (var orderInfo in orders)
            {
                bool isExtern = orderInfo.OrderType == OrderType.BasicSchoolExternOutOrder;
                foreach (var studentInOu in GetEveningLeavers(orderInfo))
                {
                    if (!HasBasicGradDocs(result, studentInOu.Student, ou))
                        continue;
                    if (isExtern)
                        result.Table4.ExternBasicAttestat++;
                    result.Table4.BasicAttestat++;
                    if (studentInOu.LastClass != null)
                        AddLeavingStudent(result.Table4, studentInOu.LastClass.ClassType);
                }
            }
        }

        /// <summary>
        /// Orders of the school of the given types dated in the previous study year, cancelled
        /// ones left out. FillTable4 calls this only when the previous year exists.
        /// </summary>
        private IList<OrderInfo> GetPrevYearOrders(Ou ou, SV1Data result, params OrderType[] orderTypes)
        {
            return OrderDao.GetAll(result.PrevYear.BeginDate, result.PrevYear.EndDate, ou.Id, orderTypes, false);
        }

        /// <summary>
        /// The school placements closed by the order that belong to evening students (the same
        /// ones GetEveningStudentsCount counts).
        /// </summary>
        private IEnumerable<StudentInOu> GetEveningLeavers(OrderInfo orderInfo)
        {
            return StudentInOuDao.GetByOutOrder(orderInfo.Id).Where(t => t.IsEveningStudent());
        }
    }
}
