/*
 * Combines a student's class placement with their enrolment record to fill one DtoAlphabetBook.
 * The constructor takes the student from the enrolment record. ToDtoAlphabetBook copies personal
 * data and the enrolment order, and copies the leaving order when there is one. It calls back into
 * the order DAO only for the two order types that carry extra fields.
 */
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;

namespace DB.Dao.Objects
{
    internal class AlphabetBookHelper
    {
        private readonly Student student;
        private readonly StudentInOu sto;
        private readonly StudentInClass stc;

        public Student Student { get { return student; } }

        public AlphabetBookHelper(StudentInClass stc, StudentInOu sto)
        {
            this.stc = stc;
            this.sto = sto;
            student = sto.Student;
        }

        public DtoAlphabetBook ToDtoAlphabetBook(IOrderDao orderDao, EnumDict<OrderType, OrderTypeEx> orderTypes)
        {
            // Person, native language, sex and the enrolment order with its date are read without
            // null checks, so they must be set. Current class falls back to the class type's
            // number, and address and first class fall back to an empty string.
            var result = new DtoAlphabetBook
            {
                Fio = student.Person.ShortFio,
                LkNumber = sto.PersonalNumber,
                BirthDate = student.Person.BirthDate,
                NativeLanguage = student.NativeLanguage.Text,
                Sex = student.Person.Sex.Value == Sex.Male ? "муж." : "жен.",
                InDate = sto.OrderIn.OrderInfo.OrderDate.Value,
                CurrentClass = stc.SchoolClass != null ? stc.SchoolClass.Text : ((int) stc.ClassType).ToString(),
                Address = student.LiveAddress != null ? student.LiveAddress.ToDtoAddress().ToString() : string.Empty,
                InClass = sto.FirstClass != null ? sto.FirstClass.Text : string.Empty
            };

            // For a Direction order, the concrete EnterOldOrder is loaded under the same id to
            // read where the student came from.
            if(sto.OrderIn.OrderInfo.OrderType==OrderType.Direction)
            {
                var enterOldOrder = orderDao.Get<EnterOldOrder>(sto.OrderIn.Id);
                result.InFrom = (string)enterOldOrder.WhereFrom;                                
            }

            // All out fields stay unset while there is no leaving order. The order name is looked
            // up in orderTypes by the order's type.
            if (sto.OrderOut != null)
            {
                result.OutDate = sto.OrderOut.OrderInfo.OrderDate.Value;
                result.OutClass = sto.LastClass != null ? sto.LastClass.Text : string.Empty;
                result.OutOrderName = orderTypes[sto.OrderOut.OrderInfo.OrderType].Text;

                // Only a LeaveOu order supplies the leaving place and reason.
                if(sto.OrderOut.OrderInfo.OrderType==OrderType.LeaveOu)
                {
                    var leaveOuOrder = orderDao.Get<LeaveOuOrder>(sto.OrderOut.Id);
                    result.OutPlace = leaveOuOrder.LeavingAddress;
                    result.OutReason = leaveOuOrder.Reason;
                }
            }

            return result;
        }
    }
}
