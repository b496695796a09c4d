using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид поощрения работника (справочник D_WORKER_BONUS_TYPE). WorkerBonus keeps only the text
    /// and turns it back into an item with a cast.
    /// </summary>
    [Serializable]
    public class WorkerBonusType : BaseDtoDictionaryItem
    {
        public static explicit operator WorkerBonusType(string text)
        {
            return text == null ? null : new WorkerBonusType { Text = text };
        }
    }
}
