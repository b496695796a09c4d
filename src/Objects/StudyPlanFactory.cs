/*
 * Creates StudyPlan objects for BLToolkit with StudyYear and Ou pre-set to new empty objects
 * instead of null.
 */
namespace DB.Objects
{
    /// <summary>
	/// Фабрика учебного плана
    /// </summary>
    public class StudyPlanFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudyPlan
			{
				StudyYear = new StudyYear(),
				Ou = new Ou()
			};
		}
	}
}
