using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     Деятельность после выпуска из школы.
    /// </summary>
    [Serializable]
    public class DtoAfterSchool
    {
        public DtoAfterSchool(GraduateDocumentType? graduatedDocument, AfterSchoolActivityType afterSchoolActivity, bool isMedalHand)
        {
            GraduatedDocument = graduatedDocument;
            AfterSchoolActivity = afterSchoolActivity;
            IsMedalHand = isMedalHand;
        }

        public GraduateDocumentType? GraduatedDocument { get; set; }
        public AfterSchoolActivityType AfterSchoolActivity { get; set; }
        /// <summary>
        ///     Медаль выдана на руки
        /// </summary>
        public bool IsMedalHand { get; set; }
    }
}
