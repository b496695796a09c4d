// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид специального (коррекционного) класса (SchoolClass.CorrectionType), в порядке видов I-VIII.
    /// The D9 2009 report switches over the eight kinds, so they stay distinct; the other names
    /// the reports use are aliases of them.
    /// </summary>
    public enum CorrectionClassType
    {
        /// <summary>I вид: для глухих.</summary>
        Deaf,
        DeafMute = Deaf,

        /// <summary>II вид: для слабослышащих.</summary>
        PartDeaf,

        /// <summary>III вид: для незрячих.</summary>
        Blind,
        ClassForBlind = Blind,
        ForBlint = Blind,

        /// <summary>IV вид: для слабовидящих.</summary>
        PartBlind,
        ClassForPartiallyBlind = PartBlind,
        ForPartiallyBlind = PartBlind,

        /// <summary>V вид: для детей с тяжёлыми нарушениями речи.</summary>
        SpeechRelated,

        /// <summary>VI вид: для детей с нарушениями опорно-двигательного аппарата.</summary>
        PhysicallyRetarded,

        /// <summary>VII вид: для детей с задержкой психического развития.</summary>
        PshycoReterded,

        /// <summary>VIII вид: для умственно отсталых детей.</summary>
        MentallyRetarded
    }
}
