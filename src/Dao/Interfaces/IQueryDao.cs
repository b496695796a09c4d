using System.Data;
using Contracts.DTO;

namespace DB.Dao.Interfaces {
    /// <summary>
    /// Запросы к базе данных, не определенных в маппинге
    /// Здесь делаем все запросы, где мы не можем получать запрос из базы через HQL
    /// К примеру, связь ссылается на таблицу из UNION запроса
    /// или запрос делается к нескольким базам в одном запросе
    /// </summary>
    public interface IQueryDao {
         /// <summary>
         /// Runs raw SQL that cannot be done through mapped queries and returns the rows.
         /// </summary>
         DataTable StartQuery(string query);
         /// <summary>
         /// Runs in the background; needStop is passed by ref so the caller can ask it to stop.
         /// </summary>
         void StartQueryAsync(string query, TaskAsyncResult result, ref bool needStop);
    }
}
