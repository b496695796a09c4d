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
    /// Entity to DTO conversions. DTOs that carry no fields (DtoJob, DtoOrderInfo, DtoMuo, ...)
    /// come back as new empty objects.
    /// </summary>
    public class ConverterService : IConverterService
    {
        public IDictionaryDao DictionaryDao { private get; set; }
        public IStavkaDao StavkaDao { private get; set; }
        public IStazhDao StazhDao { private get; set; }

        public DtoOrderStudent ToDtoOrderStudent(Student student, DateTime orderDate)
        {
            return new DtoOrderStudent();
        }

        public DtoOu ToDto(Ou ou)
        {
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
            var stavka = StavkaDao.Query()
                .Where(s => s.Worker.Id == worker.Id && s.JobType != JobType.InnerSecondary && s.Period.BeginDate <= date)
                .OrderByDescending(s => s.Id)
                .FirstOrDefault();
            var education = DictionaryDao.GetEx<EducationTypeEx>(worker.Education.ConvertEducation());
            var stazh = StazhDao.Query().SingleOrDefault(t => t.Worker.Id == worker.Id);
            var result = new DtoRik83DataHelper
                             {
                                 WorkerId = worker.Id,
                                 Fio = worker.Person.Fio,
                                 Education = education != null ? education.Text : string.Empty,
                                 Stazh = stazh != null ? stazh.TotalStazh.Years : 0
                             };
            if (stavka != null)
            {
                result.Job = stavka.Job.PositionName;
                result.Rating = stavka.Rating;
            }
            return result;
        }

        public DtoStavka ToDto(Stavka stavka)
        {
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
            return new DtoJob();
        }

        public DtoCouncilDecision ToDto(TeacherCouncilDecision decision)
        {
            return new DtoCouncilDecision();
        }

        public DtoStudentGroupWithStudents ToDtoStudentGroupWithStudents(StudentGroup group)
        {
            return new DtoStudentGroupWithStudents();
        }

        public IList<DtoStudentInLesson> ToDtoStudentInLesson(StudentGroup group, DateTime now)
        {
            return group.StudentInClasses.OnDate(now).Select(sic => new DtoStudentInLesson()).ToList();
        }

        public DtoDocument ToDtoDocument(StudentDocument studentDocument)
        {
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
            return new DtoStudyPlan { Id = plan.Id };
        }

        public DtoNewSchoolClass ToDtoNewSchoolClass(SchoolClass schoolClass)
        {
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
            var item = sic.Student.ToDtoStudentBaseGridItem();
            item.SchoolClass = sic.GetClassText();
            item.IsActive = !isGraduate;
            return item;
        }

        public DtoMigrationMessage ToDtoMigrationMessage(MigrationMessage message)
        {
            return new DtoMigrationMessage();
        }

        public DtoMigrationMessageLight ToDtoMigrationMessageLight(MigrationMessage message)
        {
            return new DtoMigrationMessageLight();
        }

        public DtoEgeSubject ToDto(EgeSubject egeSubject)
        {
            return new DtoEgeSubject();
        }

        public DtoTest ToDto(Test test)
        {
            return new DtoTest();
        }

        /// <summary>
        /// DtoTest carries no fields, so nothing is copied.
        /// </summary>
        public void UpdateFromDto(Test test, DtoTest dtoTest)
        {
        }

        public DtoOrderInfo ToDtoOrderInfo(OrderInfo orderInfo)
        {
            return new DtoOrderInfo();
        }

        /// <summary>
        /// As WorkerDao.GetSigners builds a signer.
        /// </summary>
        public DtoSigner ToDtoSigner(Stavka stavka)
        {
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
            var result = new DtoLesson
                             {
                                 Subject = lesson.Subject.Text,
                                 HoursFederal = lesson.SubjectHours.HoursFederal,
                                 HoursRegional = lesson.SubjectHours.HoursRegional,
                                 HoursSchool = lesson.SubjectHours.HoursOu
                             };
            foreach (var group in lesson.Groups)
                result.StudentsByGroups[group.Text] = group.StudentInClasses.Count;
            result.TotalStudents = result.StudentsByGroups.Values.Sum();
            return result;
        }

        public DtoStudyPlanForClassPad ToDtoStudyPlanForClassPad(StudyPlanForClass studyPlanForClass)
        {
            return new DtoStudyPlanForClassPad();
        }

        /// <summary>
        /// The branch's document.
        /// </summary>
        public DtoOuDocument ToDto(FilialInfo filialInfo)
        {
            return filialInfo.Document != null ? filialInfo.Document.ToDto() : null;
        }

        /// <summary>
        /// The stored XML (UTF-8) read back as the DtoReport subclass named by DtoReportTypeName
        /// (full or short name).
        /// </summary>
        public DtoReport ToDtoReport(CalculatedReport calculatedReport)
        {
            var name = calculatedReport.DtoReportTypeName;
            var type = typeof (DtoReport).Assembly.GetTypes()
                .First(t => typeof (DtoReport).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
            using (var stream = new MemoryStream(calculatedReport.Report))
                return (DtoReport) new XmlSerializer(type).Deserialize(stream);
        }

        public DtoMuo ToDto(MuoPassport muoPassport)
        {
            return new DtoMuo();
        }
    }
}
