/*
 * A foreign language an employee knows, with a knowledge level and a link to the Worker, mapped to
 * DtoForeignLanguage and back.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{

    [RussianNames("Иностранный язык", "иностранный язык")]
    public class ForeignLanguage : VersionedStuderObject
    {
        [RussianNames("Степень знания", "")]
        public virtual LanguageKnowledgeType Knowledge { get; set; }

        [RussianNames("Язык", "")]
        public virtual LanguageType Language { get; set; }

        [RussianNames("Сотрудник")]
        public virtual Worker Worker { get; set; }

        public override string ToString()
        {
            // Lists the language before the knowledge level, separated by a comma and a space.
            return string.Format("{0}, {1}", Language, Knowledge);
        }

        public virtual DtoForeignLanguage ToDtoForeignLanguage()
        {
            return new DtoForeignLanguage
                       {
                           Knowledge = Knowledge,
                           Language = Language,
                           Id = Id
                       };
        }

        public virtual void UpdateFromDto(DtoForeignLanguage dto)
        {
            // Only the two values change. Id and Worker are kept, even though ToDtoForeignLanguage
            // does send Id.
            Knowledge = dto.Knowledge;
            Language = dto.Language;
        }
    }
}
