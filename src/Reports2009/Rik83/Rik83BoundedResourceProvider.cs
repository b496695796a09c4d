using Contracts.DTO.Dictionaries;
using System.Collections.Generic;

namespace DB.Reports2009.Rik83
{
    public class Rik83VacancyInfo
    {
        public DB.Objects.Job Job { get; set; }

        /// <summary>
        /// Carries the school's city flag and category so a vacancy can be counted without loading
        /// its school.
        /// </summary>
        public Rik83OuInfo OuInfo { get; set; }
    }

    public class Rik83WorkerInfo
    {
        public long Id { get; set; }

        public Contracts.DTO.Components.Fio Fio { get; set; }

        /// <summary>
        /// Null when the record has no sex given; such workers fall outside any male or female
        /// count.
        /// </summary>
        public Sex? Sex { get; set; }

        public EducationType? Education { get; set; }

        /// <summary>
        /// Whole years; there is no nullable marker here, so an unknown age cannot be told apart
        /// from zero.
        /// </summary>
        public int Age { get; set; }

        public QualificationType Qualification { get; set; }

        public string Rating { get; set; }

        public DB.Objects.Job Job { get; set; }

        /// <summary>
        /// Стаж
        /// </summary>
        public int Stazh { get; set; }

        /// <summary>
        /// Имеет полное среднее
        /// </summary>
        public bool HasInnerSecondary { get; set; }

        /// <summary>
        /// Занятость полная
        /// </summary>
        public bool FullJob { get; set; }

        /// <summary>
        /// Занятость в совместительстве
        /// </summary>
        public bool SecondaryJob { get; set; }

        /// <summary>
        /// Пенсия
        /// </summary>
        public bool Pensia { get; set; }

        /// <summary>
        /// Направление подготовки
        /// </summary>
        public Rik83SubjectType? ProfileSubject { get; set; }

        /// <summary>
        /// Subjects the worker teaches, kept apart from ProfileSubject, which holds the training
        /// direction and may be null.
        /// </summary>
        public IList<Rik83SubjectInfo> SubjectList { get; set; }

        /// <summary>
        /// В строку 36
        /// </summary>
        public bool IsRow36 { get; set; }

        /// <summary>
        /// В строку 37
        /// </summary>
        public bool IsRow37 { get; set; }

        /// <summary>
        /// В строку 39
        /// </summary>
        public bool IsRow39 { get; set; }

        /// <summary>
        /// The same school facts as on a vacancy, letting staff rows be split by city and category
        /// on their own.
        /// </summary>
        public Rik83OuInfo OuInfo { get; set; }
    }

    public class Rik83OuInfo
    {
        /// <summary>
        /// OuClass stays null when the school has no category, so callers must treat that as its
        /// own case.
        /// </summary>
        public bool IsCityOu { get; set; }

        /// <summary>
        /// Категория предприяти
        /// </summary>
        public OuClass? OuClass { get; set; }
    }
}
