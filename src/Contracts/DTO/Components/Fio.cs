using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     ФИО человека: фамилия (Family), имя (Name) и отчество (Surname).
    /// </summary>
    [Serializable]
    public class Fio
    {
        public Fio()
        {
        }

        public Fio(string family, string name, string surname)
        {
            Family = family;
            Name = name;
            Surname = surname;
        }

        /// <summary>
        ///     Фамилия
        /// </summary>
        public virtual string Family { get; set; }

        /// <summary>
        ///     Имя
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Отчество
        /// </summary>
        public virtual string Surname { get; set; }

        /// <summary>
        ///     Полное ФИО: "Иванов Иван Иванович". Пустые части пропускаются.
        /// </summary>
        public virtual string LongFio
        {
            get
            {
                var parts = new List<string>();
                AddPart(parts, Family);
                AddPart(parts, Name);
                AddPart(parts, Surname);
                return string.Join(" ", parts);
            }
        }

        /// <summary>
        ///     Фамилия с инициалами: "Иванов И.И.". Пустые части пропускаются.
        /// </summary>
        public virtual string ShortFio
        {
            get
            {
                var initials = Initial(Name) + Initial(Surname);
                var family = Family == null ? string.Empty : Family.Trim();
                if (family.Length == 0)
                    return initials;
                return initials.Length == 0 ? family : family + " " + initials;
            }
        }

        /// <summary>
        ///     ФИО равны, когда равны фамилия, имя и отчество.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Fio;
            return other != null && Family == other.Family && Name == other.Name && Surname == other.Surname;
        }

        public override int GetHashCode()
        {
            return (Family ?? string.Empty).GetHashCode() ^ (Name ?? string.Empty).GetHashCode() ^
                   (Surname ?? string.Empty).GetHashCode();
        }

        private static void AddPart(List<string> parts, string part)
        {
            if (!string.IsNullOrWhiteSpace(part))
                parts.Add(part.Trim());
        }

        private static string Initial(string part)
        {
            if (string.IsNullOrWhiteSpace(part))
                return string.Empty;
            return part.Trim().Substring(0, 1) + ".";
        }
    }
}
