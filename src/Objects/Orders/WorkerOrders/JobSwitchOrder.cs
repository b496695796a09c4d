/*
 * Records an order moving a worker to other work, extending JobSuggestedOrder with a snapshot of
 * the worker's previous conditions. The snapshot covers rate, rate percentage, position, grade,
 * qualification category, work type and character, salary, extra pay, trial period, contract
 * number and date, department and basis, plus the reason and kind of the move. Every property is a
 * plain get/set over its own private field, with no validation or other logic. The stored values
 * are exactly what the caller assigned, and nothing in this class fills them in or compares them
 * with anything.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
    [RussianNamesAttribute("Приказ о переводе на другую работу", "")]
    public class JobSwitchOrder : JobSuggestedOrder
    {
        #region Для сохранения данных перед переводом

        /// <summary>
        /// Null when no previous rate was recorded.
        /// </summary>
        private Stavka oldStavka;

        /// <summary>
        ///     Старая ставка
        /// </summary>
        [RussianNames("Старая ставка", "")]
        public virtual Stavka OldStavka
        {
            get { return oldStavka; }
            set { oldStavka = value; }
        }

        /// <summary>
        /// Free text, not a dictionary reference, so any wording is accepted and nothing checks it.
        /// </summary>
        private string switchReason;

        /// <summary>
        ///     Причина перевода
        /// </summary>
        [RussianNames("Причина перевода", "")]
        public virtual string SwitchReason
        {
            get { return switchReason; }
            set { switchReason = value; }
        }

        /// <summary>
        /// Also free text, unlike the dictionary-typed fields such as OldJobType.
        /// </summary>
        private string switchType;

        /// <summary>
        ///     вид перевода
        /// </summary>
        [RussianNames("вид перевода", "")]
        public virtual string SwitchType
        {
            get { return switchType; }
            set { switchType = value; }
        }

        /// <summary>
        /// No range check: any double is accepted, and the default 0 cannot be told apart from a
        /// real zero percentage.
        /// </summary>
        private double oldStavkaPercent;

        /// <summary>
        ///     старые проценты от ставки
        /// </summary>
        [RussianNames("старые проценты от ставки", "")]
        public virtual double OldStavkaPercent
        {
            get { return oldStavkaPercent; }
            set { oldStavkaPercent = value; }
        }

        private Job oldJob;

        /// <summary>
        ///     Старая должность
        /// </summary>
        [RussianNames("Старая должность", "")]
        public virtual Job OldJob
        {
            get { return oldJob; }
            set { oldJob = value; }
        }

        /// <summary>
        /// A dictionary reference; null means no previous grade was recorded.
        /// </summary>
        private WorkerRating oldRating;

        /// <summary>
        ///     Старый разряд по ЕТС
        /// </summary>
        [RussianNames("Старый разряд по ЕТС", "")]
        public virtual WorkerRating OldRating
        {
            get { return oldRating; }
            set { oldRating = value; }
        }

        private QualificationType oldWorkerQualification;

        /// <summary>
        ///     Старая категория(класс)
        /// </summary>
        [RussianNames("Старая категория(класс)", "")]
        public virtual QualificationType OldWorkerQualification
        {
            get { return oldWorkerQualification; }
            set { oldWorkerQualification = value; }
        }

        private JobType oldJobType;

        /// <summary>
        ///     Старый вид работы
        /// </summary>
        [RussianNames("Старый вид работы", "")]
        public virtual JobType OldJobType
        {
            get { return oldJobType; }
            set { oldJobType = value; }
        }

        /// <summary>
        /// Stored as int, so only whole amounts are kept, and the default 0 also stands for "not
        /// recorded".
        /// </summary>
        private int oldMoney;

        /// <summary>
        ///     Старый оклад
        /// </summary>
        [RussianNames("Старый оклад", "")]
        public virtual int OldMoney
        {
            get { return oldMoney; }
            set { oldMoney = value; }
        }

        /// <summary>
        /// The trial period is kept as text rather than a duration, so it is never parsed or
        /// validated.
        /// </summary>
        private string oldTrialPeriod;

        /// <summary>
        ///     Сатрый испытательный срок
        /// </summary>
        [RussianNames("Сатрый испытательный срок", "")]
        public virtual string OldTrialPeriod
        {
            get { return oldTrialPeriod; }
            set { oldTrialPeriod = value; }
        }

        private string oldContractNumber;

        /// <summary>
        ///     Старый номер договора
        /// </summary>
        [RussianNames("Старый номер договора", "")]
        public virtual string OldContractNumber
        {
            get { return oldContractNumber; }
            set { oldContractNumber = value; }
        }

        /// <summary>
        /// Nullable, so an unknown contract date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        private DateTime? oldContractDate;

        /// <summary>
        ///     Старая дата договора
        /// </summary>
        [RussianNames("Старая дата договора", "")]
        public virtual DateTime? OldContractDate
        {
            get { return oldContractDate; }
            set { oldContractDate = value; }
        }

        /// <summary>
        /// The old department is a plain string, not a link to a department entity.
        /// </summary>
        private string oldDepartment;

        /// <summary>
        ///     Старое структурное подразделение
        /// </summary>
        [RussianNames("Старое структурное подразделение", "")]
        public virtual string OldDepartment
        {
            get { return oldDepartment; }
            set { oldDepartment = value; }
        }

        /// <summary>
        /// Plain text basis, separate from any reason document the base order may hold.
        /// </summary>
        private string oldReason;

        /// <summary>
        ///     Старое основание
        /// </summary>
        [RussianNames("Старое основание", "")]
        public virtual string OldReason
        {
            get { return oldReason; }
            set { oldReason = value; }
        }

        private JobCharacter oldJobCharacter;

        /// <summary>
        ///     Старый характер работы
        /// </summary>
        [RussianNames("Старый характер работы", "")]
        public virtual JobCharacter OldJobCharacter
        {
            get { return oldJobCharacter; }
            set { oldJobCharacter = value; }
        }

        /// <summary>
        /// Same int rules as OldMoney: whole amounts only, with 0 as the default.
        /// </summary>
        private int oldExtraMoney;

        /// <summary>
        ///     Старая надбавка
        /// </summary>
        [RussianNames("Старая надбавка", "")]
        public virtual int OldExtraMoney
        {
            get { return oldExtraMoney; }
            set { oldExtraMoney = value; }
        }

        #endregion
    }
}
