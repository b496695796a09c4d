/*
 * Builds the personnel card report for one worker from the worker entity, from data loaded
 * separately through the injected DAOs, and from an HQL query on the session. Generate loads the
 * worker, takes enum display text from dictionaries, finds the job-granted order and fills every
 * report field in one initializer. The private ToDto overloads, ToShortDate and GetJCO turn
 * vacations, service-length records and the latest job-cancel order into report DTOs. The
 * inherited DoGenerate entry by org units and study year throws, so callers must use
 * Generate(workerId).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.T2;
using Contracts.DTO.WorkerCard;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.WorkerOrders;
using DB.Services.Interfaces;
using NHibernate;

namespace DB.Reports.T2
{
    public partial class T2ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// These dependencies can be assigned from outside but read only inside this class;
        /// Generate dereferences them without null checks, so each must be set before it runs.
        /// </summary>
        public IConverterService ConverterService { private get; set; }

        public IDictionaryService DictionaryService { private get; set; }

        public IWorkerDao WorkerDao { private get; set; }

        public IVacationDao VacationDao { private get; set; }

        public IStazhDao StazhDao { private get; set; }

        public IOrderDao OrderDao { private get; set; }

        /// <summary>
        /// This report is built per worker, not per org unit list and study year, so this entry
        /// point always throws.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        public T2Report Generate(long workerId)
        {
            Worker worker = WorkerDao.Get(workerId);
            EnumDict<Sex, SexEx> sexDict = DictionaryService.GetEnum<Sex, SexEx>();
            EnumDict<JobType, JobTypeEx> jobsDocDict = DictionaryService.GetEnum<JobType, JobTypeEx>();
            EnumDict<EducationType, EducationTypeEx> educationDict = DictionaryService.GetEnum<EducationType, EducationTypeEx>();

            // Occupations are converted once here and split later into the main one (IsMain) and
            // all others.
            var occupations = worker.Occupations.Select(t => t.DtoOccupation()).ToList();
            // Takes the first JobGranted order in whatever order GetForWorker returns; null when
            // the worker has none.
            var jobGranted = OrderDao.GetForWorker(workerId).Where(t => t.OrderType == OrderType.JobGranted).FirstOrDefault();

            // The list item is reloaded by id and cast to JobGrantedOrder to reach JobType; the
            // cast throws InvalidCastException if the loaded entity is of another type.
            var jobOrder = jobGranted != null ? (JobGrantedOrder)OrderDao.Get(jobGranted.Id) : null;

            // Missing string values fall back to string.Empty, while missing nested DTOs
            // (PassportRF, PrimaryOccupation, Stazh, JobCanceledOrder) stay null.
            // JobGrantedOrderDate reads OrderDate.Value, so a found granted order must carry a
            // date. Vacations, Stazh and JobCanceledOrder cause extra queries beyond the worker
            // load.
            T2Report report = new T2Report()
                {
                    Fio = worker.Person.Fio,
                    JobCharacter = worker.JobCharacter,
                    JobType = jobOrder != null ? (string)jobsDocDict[jobOrder.JobType] : string.Empty,
                    Education = worker.Education.HasValue ? (string)educationDict[worker.Education.Value] : string.Empty,
                    BirthDate = ToShortDate(worker.Person.BirthDate),
                    BirthPlace = worker.Person.BirthPlace,
                    Citizenship = (string)worker.Citizenship,
                    INN = worker.INN,
                    Pensionnoe = worker.Pensionnoe,
                    RegAddress = worker.RegAddress != null ? StringService.ToPersonAddressString(worker.RegAddress) : string.Empty,
                    LiveAddress = worker.LiveAddress != null ? StringService.ToPersonAddressString(worker.LiveAddress) : string.Empty,
                    Now = ContextService.Now.ToShortDateString(),
                    PassportRF = worker.Documents.ContainsKey(DocumentType.Passport) ? ConverterService.ToDtoDocument(worker.Documents[DocumentType.Passport]) : null,
                    Sex = worker.Person.Sex.HasValue ? sexDict[worker.Person.Sex.Value].Text : string.Empty,
                    OuName = worker.Ou.OuName,
                    MaritalStatus = (string)worker.MaritalStatus,
                    EducationDocuments =
                        worker.EducationDocuments.Select(
                            t => t.ToDtoEducationDocument()).ToList(),
                    ForeignLanguages =
                        worker.ForeignLanguages.Select(t => t.ToDtoForeignLanguage()).
                            ToList(),
                    PartTimeStudyings =
                        worker.PartTimeStudyings.Select(t => t.DtoPartTimeStudying()).
                            ToList(),
                    PostGraduateDocuments =
                        worker.PostGraduateDocuments.Select(t => t.ToDtoPostGraduateDocument()).
                        ToList(),
                    WorkerAwards = worker.Awards.Select(t => t.ToDtoWorkerAward()).ToList(),
                    Retrainings = worker.Retrainings.Select(t => t.ToDtoQualificationUpgrade()).
                        ToList(),
                    QualificationUpgrades = worker.QualificationUpgrades.Select(t => t.ToDtoQualificationUpgrade()).ToList(),
                    RegistryLetter = worker.RegistryLetter,
                    RegistryNumber = worker.RegistryNumber,
                    SocialPrivileges = worker.SocialPrivileges.Select(t => t.ToDtoSocialPrivelege()).ToList(),
                    Vacations = VacationDao.GetForWorker(workerId).Select(t => ToDto(t)).ToList(),
                    FamilyMembers = worker.FamilyMembers.Select(t => t.ToDtoFamilyMember()).ToList(),
                    Attestations = worker.Attestations.Select(t => t.ToDtoAttestation()).ToList(),
                    Occupations = occupations.Where(t => !t.IsMain).ToList(),
                    PrimaryOccupation = occupations.Where(t => t.IsMain).FirstOrDefault(),
                    Stazh = ToDto(StazhDao.GetForWorker(workerId)),
                    JobGrantedOrderNumber = jobGranted != null ? jobGranted.Number : string.Empty,
                    JobGrantedOrderDate = jobGranted != null ? ToShortDate(jobGranted.OrderDate.Value) : string.Empty,
                    JobCanceledOrder = GetJCO(workerId),
                    JobChanges = GetJobChanges(workerId)

                };
            return report;
        }

        /// <summary>
        /// Money is stored in hundredths: 1234567 becomes 12345.67, rounded to two places and
        /// formatted with the current culture's decimal separator. The last field joins position
        /// name, qualification and rating with ", ".
        /// </summary>
        private static DtoT2JobSuggestedOrder ToDto(JobSuggestedOrder t)
        {
            return new DtoT2JobSuggestedOrder()
                {
                    OrderDate = ToShortDate(t.OrderInfo.OrderDate),
                    Department = t.Department,
                    Reason = t.Reason,
                    Money = (Math.Round((t.Money/100.0), 2)).ToString(),
                    JobWorkerClassRating = string.Format("{0}, {1}, {2}", t.Job.PositionName, t.WorkerQualification, t.Rating)
                };
        }                    

        /// <summary>
        /// Type relies on an explicit string conversion of ExtraVacationType; the other fields are
        /// copied as they are.
        /// </summary>
        private static DtoT2Vacation ToDto(Vacation vacation)
        {
            return new DtoT2Vacation()
                {
                    Type = (string)vacation.ExtraVacationType,
                    WorkPeriod = vacation.WorkingPeriod,
                    Period = vacation.VacationPeriod,
                    Length = vacation.BaseVacationDays
                };
        }

        /// <summary>
        /// Null gives an empty string; otherwise the date is formatted in the current culture's
        /// short date pattern, with the time dropped.
        /// </summary>
        private static string ToShortDate(DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return string.Empty;
            }
            return dateTime.Value.ToShortDateString();
        }

        /// <summary>
        /// Reaches the worker's orders through the WorkerToOrder link, keeps JobCanceled ones, and
        /// sorts newest OrderDate first; SetMaxResults(1) lets UniqueResult return just the latest
        /// order, or null when there is none. A null order makes this method return null, so the
        /// report field stays empty.
        /// </summary>
        private DtoT2JobCancelledOrder GetJCO(long workerId)
        {
            var order = session.CreateQuery(
                @"
select wto.Order
from WorkerToOrder wto where wto.Worker.Id=:id and wto.Order.OrderInfo.OrderType = :type
order by wto.Order.OrderInfo.OrderDate desc")
                    .SetParameter("id", workerId)
                    .SetParameter("type",OrderType.JobCanceled)
                    .SetMaxResults(1)
                    .UniqueResult<JobCancelOrder>();
            if (order != null)
            {
                return new DtoT2JobCancelledOrder()
                    {
                        FireDate = ToShortDate(order.FireDate),
                        OrderDate = ToShortDate(order.OrderInfo.OrderDate),
                        OrderNumber = order.OrderInfo.Number,
                        Reason = order.Reason
                    };
                
            }
            return null;
        }

        /// <summary>
        /// A null input gives null. Each service-length part is converted only if present, and Date
        /// is the record date of the total part, or empty without it.
        /// </summary>
        private static DtoT2Stazh ToDto(Stazh stazh)
        {
            if (stazh != null)
            {
                return new DtoT2Stazh()
                    {
                        Date = stazh.TotalStazh != null ? ToShortDate(stazh.TotalStazh.RecordDate) : string.Empty,
                        Total = stazh.TotalStazh != null ? stazh.TotalStazh.ToDtoWorkerStazh(string.Empty) : null,
                        ExtraPaid = stazh.ExtraPaid != null ? stazh.ExtraPaid.ToDtoWorkerStazh(string.Empty) : null,
                        TeachingJob = stazh.TeachingJob != null ? stazh.TeachingJob.ToDtoWorkerStazh(string.Empty) : null,
                        Uninterrupted = stazh.Uninterrupted != null ? stazh.Uninterrupted.ToDtoWorkerStazh(string.Empty) : null,
                    };
            }
            return null;
        }
        
    }
}
