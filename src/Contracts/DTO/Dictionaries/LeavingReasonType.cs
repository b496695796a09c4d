// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Причина выбытия ученика (ReasonToPlaceType.LeavingReasonType, справочник LeavingReasonTypeEx).
    /// The OSH1 and D12 generators of both years pair their special OSH reason with this one
    /// general reason under four names; they are aliases.
    /// </summary>
    public enum LeavingReasonType
    {
        /// <summary>Переход в другое ОУ.</summary>
        TransferToAnotherOU,
        CourseMapping = TransferToAnotherOU,
        OtchislenieIzShkolyPodstavleniemPovtornogoBlank = TransferToAnotherOU,
        Переход = TransferToAnotherOU
    }
}
