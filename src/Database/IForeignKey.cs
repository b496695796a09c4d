using DB.Objects;


namespace DB.Database
{
    /// <summary>
    /// Описывает внешний ключ в текущей БД.
    /// </summary>
	public interface IForeignKey
	{
		/// <summary>
		/// Имя таблицы, в которой определен внешний ключ.
		/// </summary>
		string OwnTable { get; }

        /// <summary>
        /// Имя таблицы, на которую ссылается ключ.
        /// </summary>
		string ForeignTable { get; }

        /// <summary>
        /// Имя внешнего ключа.
        /// </summary>
		string Name { get; }

        /// <summary>
        /// Имя поля, входящего во внешний ключ в таблице, в которой ключ определен.
        /// </summary>
        string OwnField { get; }

        /// <summary>
        /// SQL-выражение, создающее данный ключ.
        /// </summary>
        string CreateStatement { get; }

        /// <summary>
        /// SQL-выражение, удаляющее данный ключ.
        /// </summary>
        string DropStatement { get; }
	}
}
