// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид награды работника (WorkerAward.AwardType; по нему выбираются подвиды WorkerAwardSubType).
    /// No kind is named in code, so one member holds every award.
    /// </summary>
    public enum WorkerAwardType
    {
        /// <summary>Награда.</summary>
        Award
    }
}
