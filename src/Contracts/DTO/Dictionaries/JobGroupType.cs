// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Группа должностей (Job.JobGroup), по которой строки отчёта РИК-83 делят работников.
    /// </summary>
    public enum JobGroupType
    {
        /// <summary>Директор.</summary>
        Director,

        /// <summary>Руководитель (заместитель директора).</summary>
        Rukovoditel,

        /// <summary>Учитель.</summary>
        Uchitel,

        /// <summary>Учебно-вспомогательный персонал.</summary>
        UchVspo,

        /// <summary>Обслуживающий персонал.</summary>
        Obslugivanie,

        /// <summary>Заведующий библиотекой.</summary>
        ZavLib
    }
}
