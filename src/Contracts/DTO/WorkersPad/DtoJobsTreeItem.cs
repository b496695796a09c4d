using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkersPad
{
    /// <summary>
    /// Узел дерева должностей на информационной панели: должность, вид работы и число работников.
    /// </summary>
    [Serializable]
    public class DtoJobsTreeItem
    {
        public long JobId { get; set; }

        /// <summary>
        /// Название должности.
        /// </summary>
        public string Text { get; set; }

        public JobType JobType { get; set; }
        public long Count { get; set; }
    }
}
