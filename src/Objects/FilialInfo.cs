/*
 * Links a branch school to its parent school together with the branch's document, versioned like
 * other records.
 */
using Contracts.Attributes;
using Contracts.DTO;

namespace DB.Objects
{
    /// <summary>
    /// Класс филиала.
    /// </summary>
    [RussianNames("Информация о филиале")]
    public class FilialInfo : VersionedStuderObject
    {
        [RussianNames("Филиал")]
        public virtual Ou ChildOu { get; set; }
        
        [RussianNames("Мастер ОУ")]
        public virtual Ou ParentOu { get; set; }

        [RussianNames("Документ филиала")]
        public virtual OuDocument Document { get; set; }
    }
}
