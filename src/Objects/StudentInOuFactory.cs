/*
 * Creates StudentInOu objects for BLToolkit with the period, Ou, student, first and last class and
 * both orders pre-built as empty objects.
 */
namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта ученик в учреждении
    /// </summary>
    public class StudentInOuFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// FirstClass and LastClass, like OrderIn and OrderOut, are separate instances, so
			// filling one never alters its pair.
			return new StudentInOu
            {
                Period = new Contracts.DTO.Components.Period(),
                Ou = new Ou(),
                Student = new Student(),
                LastClass = new SchoolClass(),
                FirstClass = new SchoolClass(),
                OrderOut = new Orders.BaseOrder(),
                OrderIn = new Orders.BaseOrder()
            };
		}
	}
}
