using Contracts.DTO.Dictionaries;

namespace DB.Dao.Objects
{
	/// <summary>
	/// Класс, обобщающий понятия класса (параллели),
	/// расписания занятий (если класс имеет конкретный номер),
	/// типа обучения, по которому в данный момент находится класс
	/// </summary>
	public class SchoolClassWithSchedule
	{
		private readonly string schoolClass;
		private readonly StudyingSchedule? studyingSchedule;
		private readonly ClassType classType;

		/// <summary>
		/// The schedule is nullable because only a class with a concrete number has one.
		/// </summary>
		public SchoolClassWithSchedule(string schoolClass, StudyingSchedule? studyingSchedule, ClassType classType)
		{
			this.schoolClass = schoolClass;
			this.studyingSchedule = studyingSchedule;
			this.classType = classType;
		}

		/// <summary>
		/// Класс внутри параллели (например, "А" или "Б")
		/// </summary>
		public string SchoolClass
		{
			get { return schoolClass; }
		}

		/// <summary>
		/// Расписание занятий 1-й смены или 2-й смены
		/// </summary>
		public StudyingSchedule? StudyingSchedule
		{
			get { return studyingSchedule; }
		}

		/// <summary>
		/// Тип обучения, по которому находится класс
		/// </summary>
		public ClassType ClassType
		{
			get { return classType; }
		}
	}
}
