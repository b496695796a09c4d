/*
 * Creates StudentContact objects for BLToolkit with ContactLocation already set to an empty
 * ContactLocationType, so its fields can be filled without a null check.
 */
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    /// <summary>
    /// Контакт учащегося
    /// </summary>
    public class StudentContactFactory : BLToolkit.Reflection.IObjectFactory
    {

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new StudentContact 
            { 
				ContactLocation	= new ContactLocationType() 
			};
		}
	}
}
