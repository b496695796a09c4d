using System.Collections.Generic;
using Contracts.DTO;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for sync queue items.
	/// </summary>
	public interface IUpdateQueueItemDao : IBaseDao<UpdateQueueItem>
	{
		///<summary>
		/// Получает список элементов очереди синхронизации готовых к отправке
		///</summary>
		IList<UpdateQueueItem> GetQueued();

		///<summary>
		/// Получает список элементов очереди синхронизации по источнику
		///</summary>
		IList<UpdateQueueItem> GetBySender(string kiasuoCode, int first, int max);

		///<summary>
		/// Получает список последних элементов очереди синхронизации
		///</summary>
		IList<UpdateQueueItem> GetLastQueued(int count);
	}
}
