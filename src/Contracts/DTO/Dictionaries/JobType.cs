// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид работы по ставке (Stavka.JobType): основная работа, совместительство или внутреннее
    /// совместительство. Each report's staff count moves a worker from its part-time list to
    /// its staff list on a main-job stavka; the name each report uses in that role is an alias
    /// of MainJob, and the one it collects first is an alias of PartTime (so Shtat and
    /// Validated are part-time, NonShtat and NotValidated main).
    /// </summary>
    public enum JobType
    {
        /// <summary>Основная работа (штатный работник).</summary>
        MainJob,
        Main = MainJob,
        NonShtat = MainJob,
        NotSovm = MainJob,
        NotValidated = MainJob,
        Usual = MainJob,
        WorkerWithStaff = MainJob,

        /// <summary>Совместительство.</summary>
        PartTime,
        Part = PartTime,
        Shtat = PartTime,
        Sovm = PartTime,
        Sovmestitel = PartTime,
        Validated = PartTime,

        /// <summary>Внутреннее совместительство.</summary>
        InnerSecondary
    }
}
