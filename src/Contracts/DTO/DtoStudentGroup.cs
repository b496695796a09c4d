using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Группа учеников класса с числом учеников.
    /// </summary>
    [Serializable]
    public class DtoStudentGroup : DtoIdentified
    {
        public DtoStudentGroup(long id, long schoolClassId, string text, long count)
            : base(id)
        {
            SchoolClassId = schoolClassId;
            Text = text;
            Count = count;
        }

        public long SchoolClassId { get; set; }
        public string Text { get; set; }
        public long Count { get; set; }
    }
}
