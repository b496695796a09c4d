/*
 * Creates StudyYear objects for BLToolkit with Period pre-set to a new empty Period, so the
 * period's fields can be assigned without a null check.
 */
namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта учебный год
    /// </summary>
    public class StudyYearFactory : BLToolkit.Reflection.IObjectFactory
    {
    
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudyYear
            {
                Period = new Contracts.DTO.Components.Period()
            };
		}
    }
}
