/*
 * Carries one pupil award, with its Id going to the DtoIdentified base; only the full constructor
 * creates it.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Награда ученика.
    /// </summary>
    [Serializable]
    public class DtoAward : DtoIdentified
    {
        public DtoAward(long id, StudentBonusType name, DateTime? awardDate, string givenBy, string reason,
                        bool createdByOrder)
            : base(id)
        {
            Name = name;
            // Nullable: a null award date is stored as given.
            AwardDate = awardDate;
            GivenBy = givenBy;
            Reason = reason;
            CreatedByOrder = createdByOrder;
        }

        /// <summary>
        /// The award name is a StudentBonusType dictionary item rather than free text.
        /// </summary>
        public StudentBonusType Name { get; set; }
        public DateTime? AwardDate { get; set; }
        public string GivenBy { get; set; }
        public string Reason { get; set; }

        /// <summary>
        /// Награда создана приказом.
        /// </summary>
        public bool CreatedByOrder { get; set; }
    }
}
