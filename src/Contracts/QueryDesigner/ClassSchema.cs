using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.QueryDesigner
{
    /// <summary>
    /// Схема классов конструктора запросов (IQueryDesignerService.GetClassSchema).
    /// </summary>
    [Serializable]
    public class ClassSchema
    {
        public List<ClassMetadata> Classes { get; set; }
    }
}
