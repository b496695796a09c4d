using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services.Interfaces;

namespace DB.Services.Impl
{
    /// <summary>
    /// Text for values shown to users: enum values by their dictionary text, dates, flags, names,
    /// addresses, documents, parents and deviations; anything else by its own ToString.
    /// </summary>
    public class StringService : IStringService
    {
        private static readonly Type[] formattedTypes =
            {
                typeof (string), typeof (DateTime), typeof (bool), typeof (Fio), typeof (Person), typeof (Address),
                typeof (DtoAddress), typeof (StudentDocument), typeof (WorkerDocument), typeof (Parent), typeof (Deviation)
            };

        /// <summary>
        /// Texts of each enum type, read once from its …Ex dictionary.
        /// </summary>
        private readonly Dictionary<Type, IList<DtoEnumDict>> enumTexts = new Dictionary<Type, IList<DtoEnumDict>>();

        public IDictionaryDao DictionaryDao { private get; set; }

        /// <summary>
        /// True for the types formatted here, enums, and types with their own ToString.
        /// </summary>
        public bool CanToString(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Interfaces declare no ToString of their own, so GetMethod finds none for them.
            var toString = type.GetMethod("ToString", Type.EmptyTypes);
            return type.IsEnum || formattedTypes.Any(t => t.IsAssignableFrom(type))
                   || (toString != null && toString.DeclaringType != typeof (object));
        }

        /// <summary>
        /// Null gives an empty string.
        /// </summary>
        public string ToString(object obj)
        {
            if (obj == null)
                return string.Empty;
            if (obj is Enum)
                return EnumToString((Enum) obj);
            if (obj is DateTime)
                return ((DateTime) obj).ToShortDateString();
            if (obj is bool)
                return (bool) obj ? "Да" : "Нет";
            if (obj is Fio)
                return ((Fio) obj).LongFio;
            if (obj is Person)
                return ToString(((Person) obj).Fio);
            if (obj is Address || obj is DtoAddress)
                return ToPersonAddressString(obj);
            if (obj is StudentDocument)
            {
                var doc = (StudentDocument) obj;
                return DocumentToString(doc.DocType, doc.Seria, doc.Number, doc.GivenBy, doc.GivenDate);
            }
            if (obj is WorkerDocument)
            {
                var doc = (WorkerDocument) obj;
                return DocumentToString(doc.DocType, doc.Seria, doc.Number, doc.GivenBy, doc.GivenDate);
            }
            if (obj is Parent)
            {
                var parent = (Parent) obj;
                return Join(": ", ToString(parent.ParentType), ToString(parent.Person));
            }
            if (obj is Deviation)
            {
                var deviation = (Deviation) obj;
                return Join(", ", ToString(deviation.Invalid), ToString(deviation.Health),
                            ToString(deviation.Development), ToString(deviation.Behavior));
            }
            return obj.ToString();
        }

        /// <summary>
        /// Region down to the flat, without the postal index.
        /// </summary>
        public string ToPersonAddressString(object address)
        {
            var dto = ToDtoAddress(address);
            if (dto == null)
                return string.Empty;
            return Join(", ", dto.Region, dto.District, Join(" ", dto.SettlementType, dto.Settlement),
                        Join(" ", dto.StreetType, dto.Street), Prefixed("д. ", dto.House),
                        Prefixed("корп. ", dto.Building), Prefixed("кв. ", dto.Flat), dto.AdditionalInfo);
        }

        /// <summary>
        /// Postal form: the postal index first, then region down to the flat.
        /// </summary>
        public string ToOrgAddressString(object address)
        {
            var dto = ToDtoAddress(address);
            if (dto == null)
                return string.Empty;
            return Join(", ", dto.PostIndex, ToPersonAddressString(dto));
        }

        private static DtoAddress ToDtoAddress(object address)
        {
            return address is Address ? ((Address) address).ToDtoAddress() : (DtoAddress) address;
        }

        private string DocumentToString(DocumentType docType, string seria, string number, string givenBy, DateTime? givenDate)
        {
            return Join(", ", Join(" ", ToString(docType), Prefixed("серия ", seria), Prefixed("№ ", number)),
                        Prefixed("выдан ", Join(" ", givenBy, givenDate.HasValue ? ToString(givenDate.Value) : null)));
        }

        /// <summary>
        /// The text of the value in the enum's …Ex dictionary; for an enum with no dictionary, or a
        /// value missing from it, the member's Russian name, else its name.
        /// </summary>
        private string EnumToString(Enum value)
        {
            var type = value.GetType();
            IList<DtoEnumDict> texts;
            if (!enumTexts.TryGetValue(type, out texts))
            {
                var exType = typeof (BaseDtoDictionaryItem).Assembly.GetType(typeof (BaseDtoDictionaryItem).Namespace + "." + type.Name + "Ex");
                texts = exType != null ? DictionaryDao.GetUntyped(type) : new List<DtoEnumDict>();
                enumTexts[type] = texts;
            }
            var item = texts.FirstOrDefault(t => t.Key != null && Convert.ToInt64(t.Key) == Convert.ToInt64(value));
            if (item != null)
                return item.Text;
            var field = type.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            var names = field == null ? null : field.GetCustomAttribute<RussianNamesAttribute>();
            return names != null && names.Name != null ? names.Name : value.ToString();
        }

        private static string Prefixed(string prefix, string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : prefix + value.Trim();
        }

        private static string Join(string separator, params string[] parts)
        {
            return string.Join(separator, parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }
    }
}
