using Contracts.DTO;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
	/// <summary>
	///     Дисциплина в профильной группе
	/// </summary>
	public class DtoDisciplineInProfile : DtoIdentified
	{
		public DtoDisciplineInProfile()
		{}

		/// <summary>
		/// All four arguments are long, so a wrong order compiles silently. The first is this
		/// record's own id.
		/// </summary>
		public DtoDisciplineInProfile(long disciplineInProfileId, long profileGroupId, long disciplineId, long studyLevel)
		{
			Id = disciplineInProfileId;
			ProfileGroupId = profileGroupId;
			DisciplineId = disciplineId;
			StudyLevel = studyLevel;
		}

		/// <summary>
		///     Id профильной группы
		/// </summary>
		public long ProfileGroupId { get; set; }

		/// <summary>
		///     Id дисциплины
		/// </summary>
		public long DisciplineId { get; set; }

		/// <summary>
		///     Уровень изучения (64-й)
		/// </summary>
		public long StudyLevel { get; set; }
	}
}
