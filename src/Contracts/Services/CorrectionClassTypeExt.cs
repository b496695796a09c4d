using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Группы коррекционных классов для отчетов (Д-9, ОШ-1): умственно отсталые, с задержкой
    /// психического развития, с недостатками физического развития.
    /// </summary>
    public static class CorrectionClassTypeExt
    {
        public static bool IsMentallyRetarded(this CorrectionClassType type)
        {
            return type == CorrectionClassType.MentallyRetarded;
        }

        /// <summary>
        /// Задержка психического развития.
        /// </summary>
        public static bool IsPshycoRetarded(this CorrectionClassType type)
        {
            return type == CorrectionClassType.PshycoReterded;
        }

        /// <summary>
        /// Недостатки физического развития: нарушения слуха, зрения, речи и опорно-двигательного
        /// аппарата, то есть все коррекционные классы, кроме умственно отсталых и с задержкой
        /// психического развития (строка 19 Д-9 рядом со строками 17 и 18).
        /// </summary>
        public static bool IsPhysicallyRetarded(this CorrectionClassType type)
        {
            return type == CorrectionClassType.PhysicallyRetarded
                   || type == CorrectionClassType.Deaf
                   || type == CorrectionClassType.DeafMute
                   || type == CorrectionClassType.PartDeaf
                   || type == CorrectionClassType.Blind
                   || type == CorrectionClassType.ForBlint
                   || type == CorrectionClassType.ClassForBlind
                   || type == CorrectionClassType.PartBlind
                   || type == CorrectionClassType.ForPartiallyBlind
                   || type == CorrectionClassType.ClassForPartiallyBlind
                   || type == CorrectionClassType.SpeechRelated;
        }
    }
}
