using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Обучение работника без отрыва от работы.
    /// </summary>
    [Serializable]
    public class DtoPartTimeStudying : DtoIdentified
    {
        public PostGraduateEducationType StudyingIn { get; set; }
        public string CollegeName { get; set; }
        public string Speciality { get; set; }
        public int? Course { get; set; }
        public int? EnteringYear { get; set; }
        public EducationType? EducationBefore { get; set; }
    }
}
