/*
 * Carries a profile group between layers. ProfileGroupDao.GetAll's HQL "select new" calls the
 * four-argument constructor. Count is set afterwards to the number of students on the date, and
 * stays null for groups that have none.
 */
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
    /// <summary>
    ///     Профильная группа
    /// </summary>
    public class DtoProfileGroup : DtoIdentified
    {
        public DtoProfileGroup()
        {}

        public DtoProfileGroup(long profileGroupId, ClassType? classType, string text, string profileType)
        {
            Id = profileGroupId;
            ClassType = classType;
            Text = text;
            ProfileType = profileType;
        }

        /// <summary>
        /// Nullable here although the entity's ClassType is not; ProfileGroup.UpdateFromDto
        /// requires it to be set.
        /// </summary>
        public ClassType? ClassType { get; set; }
        public string Text { get; set; }
        public string ProfileType { get; set; }
        public long? Count { get; set; }
    }
}
