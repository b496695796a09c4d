using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Предмет. Создаётся также запросом "select new DtoSubject(s.Id, s.Text, s.GroupSubject)".
    /// </summary>
    [Serializable]
    public class DtoSubject : DtoIdentified
    {
        public DtoSubject()
        {
        }

        public DtoSubject(long id, string subject, GroupSubject groupSubject)
            : base(id)
        {
            Subject = subject;
            GroupSubject = groupSubject;
        }

        /// <summary>
        /// Название предмета.
        /// </summary>
        public string Subject { get; set; }

        public string ShortText { get; set; }
        public GroupSubject GroupSubject { get; set; }
    }
}
