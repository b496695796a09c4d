/*
 * Models an employee: registry and classifier codes, a Person holding name and birth data, a map
 * of identity documents by type, and lists of education, family, award and other records. The two
 * UpdateFromDto overloads serve different stages. The new-worker one builds a fresh Person and
 * document map, while the general-data one edits an existing Person in place, so it must run after
 * the first. ShortFio and LongFio fall back to a fixed label when no name is present, but
 * ToDtoWorker reads Person with no fallback.
 */
using System;
using System.Collections.Generic;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{
    [RussianNames("Сотрудник", "")]
    public class Worker : VersionedStuderObject
    {
        [RussianNames("литера табельного номера", "")]
        public virtual string RegistryLetter { get; set; }

        [RussianNames("табельный номер", "")] public virtual string RegistryNumber { get; set; }

        [RussianNames("ОКИН1", "")] public virtual string OKIN1 { get; set; }

        [RussianNames("ОКИН2", "")] public virtual string OKIN2 { get; set; }

        [RussianNames("ОКИН3", "")] public virtual string OKIN3 { get; set; }

        [RussianNames("ОКИН4", "")] public virtual string OKIN4 { get; set; }

        [RussianNames("ОКИН5", "")] public virtual string OKIN5 { get; set; }

        [RussianNames("код по ОКАТО", "")] public virtual string OKATO { get; set; }

        [RussianNames("ИНН", "")] public virtual string INN { get; set; }

        [RussianNames("Пенсионный", "")] public virtual string Pensionnoe { get; set; }

        /// <summary>
        /// Keyed by document type, so a worker holds at most one document of each type. Calling
        /// Dictionary.Add again with the same key throws.
        /// </summary>
        [RussianNames("Документы")]
        public virtual IDictionary<DocumentType, WorkerDocument> Documents { get; set; } 

        [RussianNames("Человек", "")] public virtual Person Person { get; set; }

        [RussianNames("Код по КИАСУО", "")] public virtual string KiasuoCode { get; set; }

        [RussianNames("Семейное положение", "")] public virtual MaritalStatusType MaritalStatus { get; set; }

        /// <summary>
        /// Nullable, unlike the other classifiers here, so an unknown education level is stored as
        /// null.
        /// </summary>
        [RussianNames("Образование", "")] public virtual EducationType? Education { get; set; }

        [RussianNames("гражданство", "")] public virtual CitizenshipType Citizenship { get; set; }

        /// <summary>
        /// A single reference kept apart from the Occupations list below. Nothing in this class
        /// keeps the two in step.
        /// </summary>
        [RussianNames("Основная профессия", "")] public virtual Occupation PrimaryOccupation { get; set; }

        [RussianNames("ОУ", "")] public virtual Ou Ou { get; set; }

        [RussianNames("Дата регистрации по месту жительства", "")]
        public virtual DateTime? RegistrationDate { get; set; }

        [RussianNames("Молодой специалист", "")] public virtual bool YoungWorker { get; set; }

        [RussianNames("Характер работы", "")] public virtual string JobCharacter { get; set; }

        [RussianNames("Квалификационная категория", "")]
        public virtual QualificationType Qualification { get; set; }

        [RussianNames("Документы об образовании")]
        public virtual IList<EducationDocument> EducationDocuments { get; set; }

        [RussianNames("Документы о послевузовском образовании")]
        public virtual IList<PostGraduateDocument> PostGraduateDocuments { get; set; }

        [RussianNames("Учеба без отрыва от производства")]
        public virtual IList<PartTimeStudying> PartTimeStudyings { get; set; }

        [RussianNames("Иностранные языки")] public virtual IList<ForeignLanguage> ForeignLanguages { get; set; }

        [RussianNames("Медицинская страховка")] public virtual MedicalInsurance MedicalInsurance { get; set; }

        [RussianNames("Адрес домашний (по фактическому проживанию)")]
        public virtual Address LiveAddress { get; set; }

        [RussianNames("Адрес домашний (по прописке)")]
        public virtual Address RegAddress { get; set; }

        [RussianNames("Контакты работника")] public virtual IList<WorkerContact> Contacts { get; set; }
        [RussianNames("Профессии работника")] public virtual IList<Occupation> Occupations { get; set; }
        [RussianNames("Члены семьи работника")] public virtual IList<FamilyMember> FamilyMembers { get; set; }
        [RussianNames("Социальные привилегии работника")] public virtual IList<SocialPrivilege> SocialPrivileges { get; set; }
        [RussianNames("Поощрения")] public virtual IList<WorkerBonus> Bonuses { get; set; }
        [RussianNames("Награды")] public virtual IList<WorkerAward> Awards { get; set; }

        [RussianNames("Аттестации")]
        public virtual IList<Attestation> Attestations { get; set; }

        [RussianNames("Повышения квалификации")]
        public virtual IList<QualificationUpgrade> QualificationUpgrades { get; set; }

        [RussianNames("Переподготовки")]
        public virtual IList<Retraining> Retrainings { get; set; }

        [RussianNames("Преподаваемые предметы")]
        public virtual IList<Subject> Subjects { get; set; }

        public virtual string ShortFio
        {
            // Falls back to the literal label "Вакансия" when Person is null or its ShortFio is
            // null, so a record with no person still shows text. LongFio follows the same rule.
            get { return Person != null && Person.ShortFio != null ? Person.ShortFio : "Вакансия"; }
        }

        public virtual string LongFio
        {
            get { return Person != null && Person.LongFio != null ? Person.LongFio : "Вакансия"; }
        }

        public override string ToString()
        {
            // string.Format writes a null Person or PrimaryOccupation as an empty string, so the
            // result can be just ", ".
            return string.Format("{0}, {1}", Person, PrimaryOccupation);
        }

        /// <summary>
        /// Builds a Stazh that points back to this worker and has a fresh StazhRecord for each of
        /// TotalStazh, Uninterrupted, ExtraPaid and TeachingJob. It is only returned and is not
        /// stored on the worker.
        /// </summary>
        public virtual Stazh CreateStazh()
        {
            return new Stazh
                       {
                           Worker = this,
                           TotalStazh = new StazhRecord(),
                           Uninterrupted = new StazhRecord(),
                           ExtraPaid = new StazhRecord(),
                           TeachingJob = new StazhRecord()
                       };
        }

        /// <summary>
        /// Replaces Person with a new one built from the DTO's name, sex and birth fields, and
        /// replaces Documents with a new map holding one WorkerDocument. Any earlier person or
        /// documents are dropped, not merged.
        /// </summary>
        public virtual void UpdateFromDto(DtoNewWorker newWorker)
        {
            Person = new Person
                         {
                             Fio = new Fio
                                       {
                                           Family = newWorker.Family,
                                           Name = newWorker.Name,
                                           Surname = newWorker.Surname
                                       },
                             Sex = newWorker.Sex,
                             BirthDate = newWorker.Birthdate,
                             BirthPlace = newWorker.Birthplace
                         };
            Citizenship = newWorker.Citizenship;
            Education = newWorker.EducationType;
            MaritalStatus = newWorker.MaritalStatusType;
            RegistryNumber = newWorker.RegistryNumber;
            YoungWorker = newWorker.YoungWorker;
            Documents = new Dictionary<DocumentType, WorkerDocument>();
            // DocumentType must have a value, because reading Value on an empty nullable throws
            // InvalidOperationException. The same type serves as the map key and as the document's
            // DocType.
            Documents.Add(newWorker.DocumentType.Value, new WorkerDocument(newWorker.DocumentSeria, newWorker.DocumentNumber, newWorker.DocumentGivenDate, newWorker.DocumentGivenBy, newWorker.DocumentType.Value));
            
        }

        /// <summary>
        /// Edits the existing Person field by field, so Person must already be non-null, as it is
        /// after the DtoNewWorker overload. Documents and all the lists are left alone.
        /// </summary>
        public virtual void UpdateFromDto(DtoWorkerGeneralData generalData)
        {
            Person.Fio = generalData.Fio;
            Person.Sex = generalData.Sex;
            Person.BirthDate = generalData.BirthDate;
            Person.BirthPlace = generalData.BirthPlace;
            Citizenship = generalData.Citizenship;
            Education = generalData.Education;
            INN = generalData.InnNumber;
            KiasuoCode = generalData.KiasuoCode;
            RegistrationDate = generalData.LivingPlaceRegistrationDate;
            // LkNumber goes into RegistryNumber, the same field the new-worker overload fills from
            // RegistryNumber.
            RegistryNumber = generalData.LkNumber;
            MaritalStatus = generalData.MaritalStatus;
            Pensionnoe = generalData.Pensionnoe;
            YoungWorker = generalData.YoungSpecialist;
        }

        public virtual DtoWorker ToDtoWorker()
        {
            // Unlike ShortFio, this reads Person.Fio directly and needs a non-null Person.
            return new DtoWorker(Id, Person.Fio, RegistryNumber);
        }
    }
}
