/*
 * Creates StudentMark objects for BLToolkit with Student and MarkType already present as new empty
 * objects.
 */
namespace DB.Objects
{
	public class StudentMarkFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudentMark
			{
				Student = new Student(), 
				MarkType = new MarkType() 
			};
		}
	}
}
