// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Кем родитель приходится ученику (справочник ParentTypeEx); the key of Student.Parents,
    /// so a pupil's two parents need two members.
    /// </summary>
    public enum ParentType
    {
        /// <summary>Мать.</summary>
        Mother,

        /// <summary>Отец.</summary>
        Father
    }
}
