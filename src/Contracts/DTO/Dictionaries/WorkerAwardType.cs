// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид награды работника (WorkerAward.AwardType; по нему выбираются подвиды WorkerAwardSubType).
    /// No member is named in code.
    /// </summary>
    public enum WorkerAwardType
    {
    }
}
