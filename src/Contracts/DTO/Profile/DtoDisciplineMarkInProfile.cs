
// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
    /// <summary>
    ///     Оценка по дисциплине в профильной группе
    /// </summary>
    public class DtoDisciplineMarkInProfile : DtoIdentified
    {
        public DtoDisciplineMarkInProfile()
        {
        }

        /// <summary>
        /// Takes four long ids in order: the mark record, the student link, the discipline link and
        /// the catalog entry. The compiler cannot catch a swap.
        /// </summary>
        public DtoDisciplineMarkInProfile(long disciplineMarkInProfileId, long studentInProfileId, long disciplineInProfileId, long profileDisciplineMarkCatalogId)
        {
            Id = disciplineMarkInProfileId;
            StudentInProfileId = studentInProfileId;
            DisciplineInProfileId = disciplineInProfileId;
            ProfileDisciplineMarkCatalogId = profileDisciplineMarkCatalogId;
        }

        /// <summary>
        ///     Id обучающегося в профильной группе
        /// </summary>
        public long StudentInProfileId { get; set; }

        /// <summary>
        ///     Id дисциплины в профильной группе
        /// </summary>
        public long DisciplineInProfileId { get; set; }

        /// <summary>
        ///     Id элемента в каталоге оценок по дисциплинам профильных групп
        /// </summary>
        public long ProfileDisciplineMarkCatalogId { get; set; }
    }
}
