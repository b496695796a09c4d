// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Должность (Job.JobPost).
    /// </summary>
    public enum JobPost
    {
        /// <summary>Другая должность.</summary>
        None,

        Director,

        /// <summary>Учитель начальных классов.</summary>
        BeginClassesTeacher,

        /// <summary>Учитель музыки.</summary>
        MusicTeacher
    }
}
