/*
 * A subject group within a federal plan. It ties a GroupSubject to its subject area and sets the
 * minimum federal and regional hours; it is plain persisted data with no methods.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{

    /// <summary>
    ///   
    ///  набор предметов объединенных федеральным планом в одну группу
    ///            </summary>
    [RussianNames("Группа предметов в федеральном плане", "набор предметов объединенных федеральным планом в одну группу")]
    public class GroupInFederalPlan : StuderObject
    {
        [RussianNames("Группа предметов", "")]
        public virtual GroupSubject GroupSubject { get; set; }

        /// <summary>
        /// Both minimums are doubles, so they may be fractional.
        /// </summary>
        [RussianNames("минимум часов федеральной компоненты", "")]
        public virtual double MinFederalHours { get; set; }

        [RussianNames("минимум часов в региональной компоненте", "")]
        public virtual double MinRegionalHours { get; set; }

        /// <summary>
        /// This is an int, whereas FederalStudyPlan.InnerId is a long.
        /// </summary>
        [RussianNames("Внутренний номер", "")]
        public virtual int InnerId { get; set; }

        [RussianNames("Предметная область в федеральном плане")]
        public virtual AreaInFederalPlan AreaInFederalPlan { get; set; }
    }
}
