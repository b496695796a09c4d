/*
 * Groups four string constants naming kinds of service length; the struct itself holds no instance
 * data.
 */
namespace DB.Objects
{
	/// <summary>
	/// Типы стажа
	/// </summary>
	public struct StazhType
	{
		public const string Total = "Общий стаж";
		public const string Uninterrupted = "Непрерывный стаж";
		public const string ExtraPaid = "Дающий право на надбавку";
		public const string TeachingJob = "Педагогический стаж"; 
	}
}
