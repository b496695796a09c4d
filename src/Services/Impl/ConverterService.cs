/*
 * Converts domain entities (pupils, workers and their stavkas, classes, groups, lessons, orders,
 * tests, messages, branches, authority passports and stored reports) into transfer objects, and
 * copies a test back from its DTO. Most methods only copy fields and read each optional reference
 * with ?., so a missing reference gives a null Id rather than an exception. Some methods hand off
 * to the entities' own ToDto-style methods. Others read the database through the injected DAOs, so
 * those DAOs must be set before such methods run. Private helpers are shared between overloads,
 * such as Fill for both message DTOs and one pupil-row mapper for both group listings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Orders;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.Rik83;
using Contracts.DTO.StudersPad;
using Contracts.DTO.StudyPlan;
using Contracts.DTO.Test;
using Contracts.DTO.WorkerCard;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Reports2009.Rik83;
using DB.Services.Interfaces;

namespace DB.Services.Impl
{
    /// <summary>
    /// Entity to DTO conversions. A referenced entity goes over as its Id, a collection as a list
    /// of such DTOs.
    /// </summary>
    public class ConverterService : IConverterService
    {
        /// <summary>
        /// The DAOs are injected by setter, and their getters are private. DictionaryDao serves
        /// both the Rik83 and the stavka conversions. StavkaDao and StazhDao serve only the Rik83
        /// conversion, StudentInClassDao only the order pupil, and ApplicationServerDao and
        /// EgeSubjectDao only UpdateFromDto.
        /// </summary>
        public IDictionaryDao DictionaryDao { private get; set; }
        public IStavkaDao StavkaDao { private get; set; }
        public IStazhDao StazhDao { private get; set; }
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IApplicationServerDao ApplicationServerDao { private get; set; }
        public IEgeSubjectDao EgeSubjectDao { private get; set; }

        /// <summary>
        /// The class is the one the pupil is in on the order date; none when he is in no class then.
        /// </summary>
        public DtoOrderStudent ToDtoOrderStudent(Student student, DateTime orderDate)
        {
            // The lookup depends on the order date, so one pupil can show different classes on
            // orders of different dates. Reading the class Id with ?. leaves SchoolClassId null
            // when no record is found.
            var sic = StudentInClassDao.GetForStudent(student.Id, orderDate);
            return new DtoOrderStudent
                       {
                           Id = student.Id,
                           Fio = student.Person.Fio,
                           SchoolClassId = sic?.SchoolClass?.Id,
                           SchoolClass = sic.GetClassText()
                       };
        }

        public DtoOu ToDto(Ou ou)
        {
            // The Ou entity builds its own DTO; this overload only exposes that through the
            // service.
            return ou.ToDto();
        }

        /// <summary>
        /// Job and rating come from the worker's newest stavka (not an inner secondary one) begun by
        /// the date, education from the worker, service length in whole years from his Stazh
        /// record (0 without one).
        /// </summary>
        public DtoRik83DataHelper ToDto(Rik83DataHelper dataHelper, DateTime date)
        {
            var worker = dataHelper.Worker;
            // The newest stavka is the one with the highest Id, not the latest BeginDate. For
            // example, with stavkas 5 (main, begun before the date), 9 (InnerSecondary) and 12
            // (begun after the date), only 5 passes the filter. The period's end is not checked,
            // so a stavka that ended before the date still counts.
            var stavka = StavkaDao.Query()
                .Where(s => s.Worker.Id == worker.Id && s.JobType != JobType.InnerSecondary && s.Period.BeginDate <= date)
                .OrderByDescending(s => s.Id)
                .FirstOrDefault();
            // The worker's education value is converted to the dictionary's education type before
            // the lookup. A missing dictionary entry gives an empty string, not null.
            var education = DictionaryDao.GetEx<EducationTypeEx>(worker.Education.ConvertEducation());
            // SingleOrDefault throws if the worker has more than one Stazh record. A worker with
            // none gets 0.
            var stazh = StazhDao.Query().SingleOrDefault(t => t.Worker.Id == worker.Id);
            var result = new DtoRik83DataHelper
                             {
                                 WorkerId = worker.Id,
                                 Fio = worker.Person.Fio,
                                 Education = education != null ? education.Text : string.Empty,
                                 Stazh = stazh != null ? stazh.TotalStazh.Years : 0
                             };
            // Without a stavka, Job and Rating keep the DTO's defaults, and the rest of the row is
            // still filled.
            if (stavka != null)
            {
                result.Job = stavka.Job.PositionName;
                result.Rating = stavka.Rating;
            }
            return result;
        }

        public DtoStavka ToDto(Stavka stavka)
        {
            // Both working dates come from the same Period. A stavka without a period gets null
            // for both, and JobType is swapped for its dictionary entry.
            return new DtoStavka
                       {
                           StavkaPercent = stavka.StavkaPercent,
                           Rating = stavka.Rating,
                           Qualification = stavka.Qualification,
                           JobType = DictionaryDao.GetEx<JobTypeEx>(stavka.JobType),
                           JobCharacter = stavka.JobCharacter,
                           Money = stavka.Money,
                           ExtraMoney = stavka.ExtraMoney,
                           WorkingStartDate = stavka.Period != null ? stavka.Period.BeginDate : null,
                           WorkingEndDate = stavka.Period != null ? stavka.Period.EndDate : null,
                           TrialPeriod = stavka.TrialPeriod,
                           ContractNumber = stavka.ContractNumber,
                           ContractDate = stavka.ContractDate,
                           Department = stavka.Department
                       };
        }

        public DtoJob ToDto(Job job)
        {
            // This is a flat field copy with the Id kept, so the DTO can be matched back to the
            // job.
            return new DtoJob { Id = job.Id, PositionName = job.PositionName, JobGroup = job.JobGroup, JobPost = job.JobPost };
        }

        public DtoCouncilDecision ToDto(TeacherCouncilDecision decision)
        {
            // Only the number and the date go over; the decision's own Id is not copied.
            return new DtoCouncilDecision { Number = decision.Number, Date = decision.Date };
        }

        /// <summary>
        /// Every pupil the group has held, on no particular date.
        /// </summary>
        public DtoStudentGroupWithStudents ToDtoStudentGroupWithStudents(StudentGroup group)
        {
            // Every StudentInClass record of the group is mapped. A pupil with two records in the
            // group therefore appears twice.
            return new DtoStudentGroupWithStudents
                       {
                           Id = group.Id,
                           Text = group.Text,
                           IsDefault = group.IsDefault,
                           SchoolClassId = group.SchoolClass?.Id,
                           StudentInClasses = group.StudentInClasses.Select(ToDtoStudentInLesson).ToList()
                       };
        }

        public IList<DtoStudentInLesson> ToDtoStudentInLesson(StudentGroup group, DateTime now)
        {
            // The mapping is the same as in the group-wide listing, but the records pass through
            // OnDate(now) first.
            return group.StudentInClasses.OnDate(now).Select(ToDtoStudentInLesson).ToList();
        }

        /// <summary>
        /// Id is the student's Id, not the Id of the StudentInClass record.
        /// </summary>
        private static DtoStudentInLesson ToDtoStudentInLesson(StudentInClass sic)
        {
            return new DtoStudentInLesson { Id = sic.Student.Id, Fio = sic.Student.Person.Fio };
        }

        public DtoDocument ToDtoDocument(StudentDocument studentDocument)
        {
            // Student and worker documents fill the same DtoDocument fields, so the DTO does not
            // show whose document it is.
            return new DtoDocument
                       {
                           DocumentType = studentDocument.DocType,
                           Seria = studentDocument.Seria,
                           Number = studentDocument.Number,
                           GivenDate = studentDocument.GivenDate,
                           GivenBy = studentDocument.GivenBy,
                           OtherDocumentName = studentDocument.OtherDocumentName
                       };
        }

        public DtoDocument ToDtoDocument(WorkerDocument workerDocument)
        {
            return new DtoDocument
                       {
                           DocumentType = workerDocument.DocType,
                           Seria = workerDocument.Seria,
                           Number = workerDocument.Number,
                           GivenDate = workerDocument.GivenDate,
                           GivenBy = workerDocument.GivenBy,
                           OtherDocumentName = workerDocument.OtherDocumentName
                       };
        }

        public DtoStudyPlan ToDtoStudyPlan(StudyPlan plan)
        {
            // Only the Ids of the school and the study year go over, each null when its reference
            // is missing.
            return new DtoStudyPlan
                       {
                           Id = plan.Id,
                           OuId = plan.Ou?.Id,
                           StudyYearId = plan.StudyYear?.Id
                       };
        }

        public DtoNewSchoolClass ToDtoNewSchoolClass(SchoolClass schoolClass)
        {
            // No Id is copied, and several fields are renamed: StudyingSchedule becomes Schedule,
            // CorrectionType becomes CorrectionClassType, Compensatory becomes IsCompensatoryClass
            // and Smena becomes SmenaType.
            return new DtoNewSchoolClass
                       {
                           ClassType = schoolClass.ClassType,
                           Letter = schoolClass.Letter,
                           Schedule = schoolClass.StudyingSchedule,
                           Properties = new DtoSchoolClassProperties
                                            {
                                                ClassMasterType = schoolClass.ClassMasterType,
                                                CorrectionClassType = schoolClass.CorrectionType,
                                                EducationFormType = schoolClass.EducationFormType,
                                                IsCompensatoryClass = schoolClass.Compensatory,
                                                Language = schoolClass.Language,
                                                SmenaType = schoolClass.Smena
                                            }
                       };
        }

        /// <summary>
        /// The student's row with the class of this record; a graduate's row is not active.
        /// </summary>
        public DtoStudentBaseGridItem ToDtoStudentBaseGridItem(StudentInClass sic, bool isGraduate)
        {
            // The student builds the base row first. The class text and IsActive then overwrite
            // whatever it set, so the class comes from this record rather than from the student.
            var item = sic.Student.ToDtoStudentBaseGridItem();
            item.SchoolClass = sic.GetClassText();
            // For example, isGraduate true gives IsActive false.
            item.IsActive = !isGraduate;
            return item;
        }

        public DtoMigrationMessage ToDtoMigrationMessage(MigrationMessage message)
        {
            // Fill sets the fields both message DTOs share. Only the full DTO then gets the body.
            var result = Fill(new DtoMigrationMessage(), message);
            result.Body = message.Body;
            return result;
        }

        /// <summary>
        /// The message without its body.
        /// </summary>
        public DtoMigrationMessageLight ToDtoMigrationMessageLight(MigrationMessage message)
        {
            return Fill(new DtoMigrationMessageLight(), message);
        }

        /// <summary>
        /// The constraint lets one routine fill both DTO types, because DtoMigrationMessage must
        /// derive from DtoMigrationMessageLight to be passed here. It returns the same instance it
        /// was given.
        /// </summary>
        private static T Fill<T>(T dto, MigrationMessage message) where T : DtoMigrationMessageLight
        {
            dto.Id = message.Id;
            dto.SenderId = message.Sender?.Id;
            dto.ReceiverId = message.Receiver?.Id;
            dto.ReceiverText = message.ReceiverText;
            dto.Type = message.Type;
            dto.Delivered = message.Delivered;
            return dto;
        }

        public DtoEgeSubject ToDto(EgeSubject egeSubject)
        {
            // Besides the subject's Id, its Text is copied, so the DTO can be shown without
            // another lookup.
            return new DtoEgeSubject
                       {
                           Id = egeSubject.Id,
                           Text = egeSubject.Text,
                           ShortText = egeSubject.ShortText,
                           InnerId = egeSubject.InnerId,
                           SubjectId = egeSubject.Subject?.Id,
                           Subject = egeSubject.Subject?.Text,
                           EgeNumber = egeSubject.EgeNumber,
                           YearId = egeSubject.Year?.Id
                       };
        }

        public DtoTest ToDto(Test test)
        {
            // The period is copied into a new Period, so the DTO does not hold the entity's
            // instance. Subjects go through ToDto(EgeSubject).
            return new DtoTest
                       {
                           Id = test.Id,
                           Code = test.Code,
                           Text = test.Text,
                           ShortText = test.ShortText,
                           ParticipantsType = test.ParticipantsType,
                           OrganizerId = test.Organizer?.Id,
                           Period = test.Period != null ? new Period(test.Period.BeginDate, test.Period.EndDate) : null,
                           Subjects = test.Subjects.Select(ToDto).ToList()
                       };
        }

        /// <summary>
        /// Copies back what ToDto(Test) gives, all but the Id; the organizer and subjects are
        /// found by their Ids.
        /// </summary>
        public void UpdateFromDto(Test test, DtoTest dtoTest)
        {
            // The Id is left alone, so the DTO cannot move the changes onto another test.
            test.Code = dtoTest.Code;
            test.Text = dtoTest.Text;
            test.ShortText = dtoTest.ShortText;
            test.ParticipantsType = dtoTest.ParticipantsType;
            // A null OrganizerId clears the organizer instead of keeping the old one.
            test.Organizer = dtoTest.OrganizerId.HasValue ? ApplicationServerDao.Get(dtoTest.OrganizerId.Value) : null;
            test.Period = dtoTest.Period != null ? new Period(dtoTest.Period.BeginDate, dtoTest.Period.EndDate) : null;
            // The collection is cleared first, so subjects that are missing from the DTO are
            // removed. Each remaining subject is then loaded by its Id in the DTO's order.
            test.Subjects.Clear();
            foreach (var subject in dtoTest.Subjects)
                test.Subjects.Add(EgeSubjectDao.Get(subject.Id));
        }

        public DtoOrderInfo ToDtoOrderInfo(OrderInfo orderInfo)
        {
            // Boss is optional and becomes a signer only when present. Cancellation shows as
            // CancelledById, and IsAnnulated is copied separately.
            return new DtoOrderInfo
                       {
                           Id = orderInfo.Id,
                           Number = orderInfo.Number,
                           OrderDate = orderInfo.OrderDate,
                           OrderType = orderInfo.OrderType,
                           Boss = orderInfo.Boss != null ? ToDtoSigner(orderInfo.Boss) : null,
                           OuId = orderInfo.Ou?.Id,
                           StudyYearId = orderInfo.StudyYear?.Id,
                           CancelledById = orderInfo.CancelledBy?.Id,
                           IsAnnulated = orderInfo.IsAnnulated
                       };
        }

        /// <summary>
        /// As WorkerDao.GetSigners builds a signer.
        /// </summary>
        public DtoSigner ToDtoSigner(Stavka stavka)
        {
            // Id is the stavka's Id, not the worker's, so a worker with several stavkas can sign
            // as any one of them.
            return new DtoSigner
                       {
                           Id = stavka.Id,
                           Fio = stavka.Worker.Person.Fio,
                           Job = stavka.Job.PositionName
                       };
        }

        /// <summary>
        /// Students are counted per group by the group's StudentInClasses, on no particular date.
        /// </summary>
        public DtoLesson ToDtoLesson(Lesson lesson)
        {
            // The hour fields are renamed on the way: HoursOu becomes HoursSchool.
            var result = new DtoLesson
                             {
                                 Subject = lesson.Subject.Text,
                                 HoursFederal = lesson.SubjectHours.HoursFederal,
                                 HoursRegional = lesson.SubjectHours.HoursRegional,
                                 HoursSchool = lesson.SubjectHours.HoursOu
                             };
            // The groups are keyed by their Text. If two groups share a name, the later count
            // replaces the earlier one.
            foreach (var group in lesson.Groups)
                result.StudentsByGroups[group.Text] = group.StudentInClasses.Count;
            // The total is the sum of the stored counts. For example, groups "A" with 10 and "B"
            // with 12 give 22, but two groups both named "A" give only the second count.
            result.TotalStudents = result.StudentsByGroups.Values.Sum();
            return result;
        }

        public DtoStudyPlanForClassPad ToDtoStudyPlanForClassPad(StudyPlanForClass studyPlanForClass)
        {
            // Each SubjectHours entry converts itself. The plan and the federal class type go over
            // as Ids.
            return new DtoStudyPlanForClassPad
                       {
                           Id = studyPlanForClass.Id,
                           Text = studyPlanForClass.Text,
                           ShortText = studyPlanForClass.ShortText,
                           ClassType = studyPlanForClass.ClassType,
                           IsFiveDaysWeek = studyPlanForClass.IsFiveDaysWeek,
                           ClassTypeInFederalPlanId = studyPlanForClass.ClassTypeInFederalPlan?.Id,
                           StudyPlanId = studyPlanForClass.StudyPlan?.Id,
                           SubjectHourses = studyPlanForClass.SubjectHourses.Select(t => t.ToDtoSubjectHours()).ToList()
                       };
        }

        /// <summary>
        /// The branch's document.
        /// </summary>
        public DtoOuDocument ToDto(FilialInfo filialInfo)
        {
            // A branch without a document gives null rather than an empty DTO.
            return filialInfo.Document != null ? filialInfo.Document.ToDto() : null;
        }

        /// <summary>
        /// The stored XML (UTF-8) read back as the DtoReport subclass named by DtoReportTypeName
        /// (full or short name).
        /// </summary>
        public DtoReport ToDtoReport(CalculatedReport calculatedReport)
        {
            var name = calculatedReport.DtoReportTypeName;
            // Every type in the assembly of DtoReport is searched. A short Name matches as well as
            // a namespace-qualified FullName, and the first match wins. First throws if no type
            // matches.
            var type = typeof (DtoReport).Assembly.GetTypes()
                .First(t => typeof (DtoReport).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
            // The stored bytes are read through a MemoryStream and deserialized as the type that
            // was found, then cast to DtoReport.
            using (var stream = new MemoryStream(calculatedReport.Report))
                return (DtoReport) new XmlSerializer(type).Deserialize(stream);
        }

        public DtoMuo ToDto(MuoPassport muoPassport)
        {
            // The address converts itself only when present. The application server goes over as
            // its Id.
            return new DtoMuo
                       {
                           Id = muoPassport.Id,
                           MuoName = muoPassport.MuoName,
                           Address = muoPassport.Address?.ToDtoAddress(),
                           OKPO = muoPassport.OKPO,
                           OKATO = muoPassport.OKATO,
                           OKOGU = muoPassport.OKOGU,
                           OKFS = muoPassport.OKFS,
                           Director = muoPassport.Director,
                           ReportCreator = muoPassport.ReportCreator,
                           DirectorJob = muoPassport.DirectorJob,
                           DirectorPhone = muoPassport.DirectorPhone,
                           DirectorEmail = muoPassport.DirectorEmail,
                           Substitute = muoPassport.Substitute,
                           SubstituteJob = muoPassport.SubstituteJob,
                           SubstitutePhone = muoPassport.SubstitutePhone,
                           KiasuoCuratorFio = muoPassport.KiasuoCuratorFio,
                           ApplicationServerId = muoPassport.ApplicationServer?.Id
                       };
        }
    }
}
