/*
 * JobSuggestedOrder carries the hiring details: Stavka and share, contract dates and number, post,
 * grading, kind of work, pay, bonus, trial period and basis. JobGrantedOrder and
 * DirectorGrantedOrder derive from it in turn without adding members, so each sits one level
 * deeper in the hierarchy and shares these fields.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
    [RussianNamesAttribute("Приказ о зачислении на работу", "")]
    public class JobSuggestedOrder : WorkerOrder
    {
        [RussianNamesAttribute("Ставка", "")]
        public virtual Stavka Stavka { get; set; }

        /// <summary>
        /// BeginDate and EndDate are nullable and nothing here checks that the end follows the
        /// beginning.
        /// </summary>
        [RussianNamesAttribute("дата начала договора", "")]
        public virtual System.DateTime? BeginDate { get; set; }

        [RussianNamesAttribute("дата окончания договора", "")]
        public virtual System.DateTime? EndDate { get; set; }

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

        /// <summary>
        /// Money and ExtraMoney are ints, so they hold whole amounts only, and non-nullable, so
        /// they default to 0.
        /// </summary>
        [RussianNamesAttribute("оклад", "")]
        public virtual int Money { get; set; }

        /// <summary>
        /// Stored as free text rather than as a duration.
        /// </summary>
        [RussianNamesAttribute("испытательный срок", "")]
        public virtual string TrialPeriod { get; set; }

        [RussianNamesAttribute("номер договора", "")]
        public virtual string ContractNumber { get; set; }

        [RussianNamesAttribute("дата договора", "")]
        public virtual DateTime? ContractDate { get; set; }

        [RussianNamesAttribute("структурное подразделение", "")]
        public virtual string Department { get; set; }

        [RussianNamesAttribute("основание", "")]
        public virtual string Reason { get; set; }

        [RussianNamesAttribute("характер работы", "")]
        public virtual JobCharacter JobCharacter { get; set; }

        [RussianNamesAttribute("надбавка", "")]
        public virtual int ExtraMoney { get; set; }
    }



    [RussianNamesAttribute("Приказ о приеме на работу", "")]
    public class JobGrantedOrder : JobSuggestedOrder
    {
    }

    /// <summary>
    /// Derives from JobGrantedOrder and therefore from JobSuggestedOrder.
    /// </summary>
    [RussianNamesAttribute("Приказ о приеме директора", "")]
    public class DirectorGrantedOrder : JobGrantedOrder
    {
    }
}
