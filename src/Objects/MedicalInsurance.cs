/*
 * A medical insurance policy with number, series, issuing company and validity dates, copied
 * one-to-one to and from DtoMedicalInsurance.
 */
using Contracts.Attributes;
using Contracts.DTO;

namespace DB.Objects
{
    [RussianNames("Медицинская страховка","")]
    public class MedicalInsurance : VersionedStuderObject
    {
        [RussianNames("Номер")]
        public virtual string Number { get; set; }

        [RussianNames("Серия")]
        public virtual string Seria { get; set; }

        [RussianNames("Компания")]
        public virtual string Company { get; set; }

        /// <summary>
        /// Both dates are nullable and pass through the mappings as null when unknown.
        /// </summary>
        [RussianNames("Дата выдачи")]
        public virtual System.Nullable<System.DateTime> DateOfIssue { get; set; }

        [RussianNames("Дата окончания действия")]
        public virtual System.Nullable<System.DateTime> ExpiryDate { get; set; }

        public virtual DtoMedicalInsurance ToDtoMedicalInsurance()
        {
            // The arguments are positional, so the order must stay Number, Seria, Company,
            // DateOfIssue, ExpiryDate to match the DTO constructor.
            return new DtoMedicalInsurance(Number,Seria,Company,DateOfIssue,ExpiryDate);
        }

        public virtual void UpdateFromDto(DtoMedicalInsurance dto)
        {
            // Id is not copied.
            Number = dto.Number;
            Seria = dto.Seria;
            Company = dto.Company;
            ExpiryDate = dto.ExpiryDate;
            DateOfIssue = dto.DateOfIssue;
        }
    }
}
