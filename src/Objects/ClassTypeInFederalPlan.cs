/*
 * One class type's row in a federal plan. It holds the school component hours and the maximum load
 * for both a five-day and a six-day week, and it only carries data, with no DTO mapping.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Тип класса в федеральном плане", "")]
    public class ClassTypeInFederalPlan : StuderObject
    {
        [RussianNames("Тип класса", "")]
        public virtual ClassType ClassType { get; set; }

        /// <summary>
        /// All four hour values are doubles, so fractional hours fit.
        /// </summary>
        [RussianNames("часов в школьной компоненте при шестидневке", "")]
        public virtual double SchoolComponent6Days { get; set; }

        [RussianNames("предельная нагрузка при шестидневке", "")]
        public virtual double MaxHours6Days { get; set; }

        [RussianNames("предельная нагрузка при пятидневке", "")]
        public virtual double MaxHours5Days { get; set; }

        [RussianNames("часов в школьной компоненте при пятидневке", "")]
        public virtual double SchoolComponent5Days { get; set; }

        [RussianNames("Федеральный учебный план")]
        public virtual FederalStudyPlan FederalPlan { get; set; }
    }
}
