using System;

// ReSharper disable once CheckNamespace
namespace Contracts.QueryDesigner
{
    /// <summary>
    /// Класс, доступный в конструкторе запросов: имя, под которым его пишут в запросе, и его
    /// псевдонимы. QueryDao imports Name as the second alias (Aliases[1]), the mapped class.
    /// </summary>
    [Serializable]
    public class ClassMetadata
    {
        public string Name { get; set; }
        public string[] Aliases { get; set; }
    }
}
