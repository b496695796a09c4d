/*
 * A student's family record: child counts, two feature slots, income and a registration flag. It
 * has a readable summary and a two-way mapping to DtoFamily.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;

namespace DB.Objects
{
    [RussianNames("Семья", "")]
    public class Family : VersionedStuderObject
    {
        [RussianNames("Доход")]
        public virtual FamilyIncomeType Income { get; set; }

        [RussianNames("Количество несовершеннолетних детей")]
        public virtual int LittleChildrenCount { get; set; }

        [RussianNames("Всего детей")]
        public virtual int ChildrenCount { get; set; }

        [RussianNames("Семья на учете")]
        public virtual bool PoliceControl { get; set; }

        [RussianNames("Особенности семьи 1")]
        public virtual FamilyFeatureType FamilyFeature1 { get; set; }
        
        [RussianNames("Особенности семьи 2")]
        public virtual FamilyFeatureType FamilyFeature2 { get; set; }

        public override string ToString()
        {
            // PoliceControl is left out of the text. With ChildrenCount 3 and LittleChildrenCount
            // 2, the text begins "Количество детей - 3, в том числе несовершеннолетних - 2."
            return string.Format("Количество детей - {0}, в том числе несовершеннолетних - {1}. Особенности семьи - {2}, {3}. Доход - {4}.", ChildrenCount, LittleChildrenCount, FamilyFeature1, FamilyFeature2, Income);
        }

        public virtual DtoFamily ToDtoFamily()
        {
            // The arguments are positional, so their order must follow the DtoFamily constructor;
            // Id is not passed.
            return new DtoFamily(ChildrenCount,LittleChildrenCount,FamilyFeature1,FamilyFeature2,Income,PoliceControl);
        }

        public virtual void UpdateFromDto(DtoFamily dto)
        {
            // The DTO names differ: TotalChildren fills ChildrenCount, UnderAgeChildren fills
            // LittleChildrenCount, and FamilyFeature fills FamilyFeature1.
            ChildrenCount = dto.TotalChildren;
            LittleChildrenCount = dto.UnderAgeChildren;
            FamilyFeature1 = dto.FamilyFeature;
            FamilyFeature2 = dto.FamilyFeature2;
            Income = dto.FamilyIncome;
            PoliceControl = dto.PoliceControl;
        }
    }
}
