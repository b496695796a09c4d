/*
 * Creates StudentInClassGroup link objects for BLToolkit with both sides, the group and the
 * StudentInClass record, pre-set to new empty objects rather than null.
 */
namespace DB.Objects
{
    /// <summary>
    ///  Фабрика создания объекта учащийся в классной группе
    /// </summary>
    public class StudentInClassGroupFactory : BLToolkit.Reflection.IObjectFactory
    {
    	public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudentInClassGroup
            {
                Group = new StudentGroup(),
                StudentInClass = new StudentInClass()
            };
		}
	}
}
