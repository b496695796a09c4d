/*
 * Carries one pupil achievement, with its Id going to the DtoIdentified base. No parameterless
 * constructor is declared, so instances are made only through the full constructor, though every
 * property stays settable afterwards.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Достижение ученика.
    /// </summary>
    [Serializable]
    public class DtoAchievment : DtoIdentified
    {
        public DtoAchievment(long id, DateTime? actionDate, string subject, AchievementLevelType levelType,
                             AchievementResultType resultType, ActionType actionType)
            : base(id)
        {
            ActionDate = actionDate;
            Subject = subject;
            LevelType = levelType;
            ResultType = resultType;
            ActionType = actionType;
        }

        /// <summary>
        /// Nullable: the constructor stores whatever date it receives, null included.
        /// </summary>
        public DateTime? ActionDate { get; set; }
        public string Subject { get; set; }
        public AchievementLevelType LevelType { get; set; }
        public AchievementResultType ResultType { get; set; }
        public ActionType ActionType { get; set; }
    }
}
