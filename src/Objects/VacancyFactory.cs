/*
 * Creates Vacancy objects for BLToolkit with Period, Ou and the two dictionary entries, Flat and
 * SubjectVacancy, pre-set to new empty objects.
 */
namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта вакансия учителя
    /// </summary>
    public class VacancyFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// Each call allocates its own sub-objects, so vacancies from this factory never share
			// a nested instance.
			return new Vacancy
            {
                Period = new Contracts.DTO.Components.Period(),
                Flat = new Contracts.DTO.Dictionaries.FlatType(),
                SubjectVacancy = new Contracts.DTO.Dictionaries.SubjectVacancyType(),
                Ou = new Ou()
            };
		}
    }
}
