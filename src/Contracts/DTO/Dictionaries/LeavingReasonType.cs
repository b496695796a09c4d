// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Причина выбытия ученика (ReasonToPlaceType.LeavingReasonType, справочник LeavingReasonTypeEx).
    /// The OSH1 and D12 generators of both years pair their special OSH reason with one general
    /// reason, the transfer, under four names; they are aliases. Any other reason leaves the row
    /// to the OSH reason.
    /// </summary>
    public enum LeavingReasonType
    {
        /// <summary>Другая причина.</summary>
        Other,

        /// <summary>Переход в другое ОУ.</summary>
        TransferToAnotherOU,
        CourseMapping = TransferToAnotherOU,
        OtchislenieIzShkolyPodstavleniemPovtornogoBlank = TransferToAnotherOU,
        Переход = TransferToAnotherOU
    }
}
