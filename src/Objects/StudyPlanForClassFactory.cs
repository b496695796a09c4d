/*
 * Creates StudyPlanForClass objects for BLToolkit with its StudyPlan and ClassTypeInFederalPlan
 * members pre-set to fresh empty objects.
 */
namespace DB.Objects
{
	public class StudyPlanForClassFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudyPlanForClass
			{
				StudyPlan = new StudyPlan(),
				ClassTypeInFederalPlan = new ClassTypeInFederalPlan()
			};
		}
	}
}
