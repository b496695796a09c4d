/*
 * Describes an EGE exam subject for a given study year, with full and short names, a link to the
 * general Subject, an inner id and its number in the EGE mask.
 */
using Contracts.Attributes;

namespace DB.Objects
{
	/// <summary>
	/// Предмет ЕГЭ
	/// </summary>
	[RussianNames("Предмет ЕГЭ")]
	public class EgeSubject : StuderObject
	{
        /// <summary>
        /// Текст (название)
        /// </summary>
        [RussianNames("название")]
        public virtual string Text { get; set; }

        /// <summary>
        /// Краткий текст
        /// </summary>
        [RussianNames("краткое название")]
        public virtual string ShortText { get; set; }

		public virtual long InnerId { get; set; }

        [RussianNames("предмет")]
        public virtual Subject Subject { get; set; }

        [RussianNames("номер в маске егэ")]
        public virtual int EgeNumber { get; set; }

        [RussianNames("учебный год")]
        public virtual StudyYear Year { get; set; }
	}
}
