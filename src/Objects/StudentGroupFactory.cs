namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта ученик в группе класса 
    /// </summary>
    public class StudentGroupFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// Creates the group with an empty school class ready for the class columns.
			return new StudentGroup
            {
                SchoolClass = new SchoolClass()
            };
		}
	}
}
