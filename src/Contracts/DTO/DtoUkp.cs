using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Филиал ОУ (в т.ч. УКП) с адресом и классами.
    /// </summary>
    [Serializable]
    public class DtoUkp : DtoIdentified
    {
        public DtoUkp(long id, string text)
            : base(id)
        {
            Text = text;
        }

        /// <summary>
        /// Название.
        /// </summary>
        public string Text { get; set; }

        public string ShortName { get; set; }

        /// <summary>
        /// Учебно-консультационный пункт, а не обычный филиал.
        /// </summary>
        public bool IsUkp { get; set; }

        public string Phone { get; set; }
        public long Version { get; set; }
        public DtoAddress DtoAddress { get; set; }
        public IList<DtoSchoolClass> Classes { get; set; }
    }
}
