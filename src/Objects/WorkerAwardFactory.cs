/*
 * Creates WorkerAward objects for BLToolkit with Document and Award pre-set to new empty objects;
 * Award holds a WorkerAwardSubType instance.
 */
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    /// <summary>
    /// Награды и поощрения работника
    /// </summary>
    public class WorkerAwardFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new WorkerAward
			{
				Document = new Document(),
				Award = new WorkerAwardSubType()
			};
		}
    }
}
