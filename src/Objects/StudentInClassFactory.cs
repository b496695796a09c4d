/*
 * Creates StudentInClass objects for BLToolkit with the period, class, student and both orders
 * pre-set to new empty objects.
 */
namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта ученик в классе
    /// </summary>
    public class StudentInClassFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// OrderIn and OrderOut get distinct BaseOrder instances, so setting one order does not
			// change the other.
			return new StudentInClass
            {
                Period = new Contracts.DTO.Components.Period(),
                SchoolClass = new SchoolClass(),
                Student = new Student(),
                OrderOut = new Orders.BaseOrder(),
                OrderIn = new Orders.BaseOrder()
            };
		}
	}
}
