/*
 * A worker dismissal order that records the Stavka and the share held, the post, the grading and
 * kind of work, the contract, the department and the representative body's decision.
 * DirectorCancelOrder adds nothing and distinguishes a director's dismissal by type only.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
    [RussianNamesAttribute("Приказ об увольнении работника", "")]
    public class JobCancelOrder : WorkerOrder
    {
        [RussianNamesAttribute("Ставка", "")]
        public virtual Stavka Stavka { get; set; }

        [RussianNamesAttribute("причина увольнения", "")]
        public virtual string WhyFired { get; set; }

        [RussianNamesAttribute("основание увольнения", "")]
        public virtual string Reason { get; set; }
        
        /// <summary>
        /// The nullable dates here may be left empty; nothing in this class requires them or checks
        /// their order.
        /// </summary>
        [RussianNamesAttribute("Решение представительного органа (дата)", "")]
        public virtual System.DateTime? AgreementDate { get; set; }
        
        [RussianNamesAttribute("Решение представительного органа (номер)", "")]
        public virtual string AgreementNumber { get; set; }
        
        [RussianNamesAttribute("дата увольнения", "")]
        public virtual System.DateTime? FireDate { get; set; }

        /// <summary>
        /// Neither here nor anywhere in this class is the value checked against a range; its label
        /// calls it a percentage of the Stavka.
        /// </summary>
        [RussianNamesAttribute("сколько процентов от ставки", "")]
        public virtual double StavkaPercent { get; set; }

        [RussianNamesAttribute("Должность", "")]
        public virtual Job Job { get; set; }

        [RussianNamesAttribute("Разряд по ЕТС", "")]
        public virtual WorkerRating Rating { get; set; }

        [RussianNamesAttribute("категория(класс)", "")]
        public virtual QualificationType WorkerQualification { get; set; }

        [RussianNamesAttribute("вид работы", "")]
        public virtual JobType JobType { get; set; }

        [RussianNamesAttribute("номер договора", "")]
        public virtual string ContractNumber { get; set; }

        [RussianNamesAttribute("дата договора", "")]
        public virtual System.DateTime? ContractDate { get; set; }

        [RussianNamesAttribute("структурное подразделение", "")]
        public virtual string Department { get; set; }

        [RussianNamesAttribute("характер работы", "")]
        public virtual JobCharacter JobCharacter { get; set; }
    }


    /// <summary>
    /// Inherits every field unchanged.
    /// </summary>
    [RussianNamesAttribute("Приказ об увольнении директора", "")]
    public class DirectorCancelOrder : JobCancelOrder
    {
    }
}
