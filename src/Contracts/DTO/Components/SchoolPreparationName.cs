using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Наименование работ по подготовке ОУ к учебному году, компонент.
    /// </summary>
    [Serializable]
    public class SchoolPreparationName
    {
    }
}
