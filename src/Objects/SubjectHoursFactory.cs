/*
 * Creates SubjectHours objects for BLToolkit whose StudyPlan starts as an empty StudyPlanForClass,
 * not a StudyPlan.
 */
namespace DB.Objects
{
	public class SubjectHoursFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new SubjectHours
			{
				StudyPlan = new StudyPlanForClass()
			};
		}
	}
}
