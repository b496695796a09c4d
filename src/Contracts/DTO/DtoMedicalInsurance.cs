/*
 * Holds a medical insurance policy as a serializable object filled by one constructor, with every
 * property still settable later.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Медицинский страховой полис.
    /// </summary>
    [Serializable]
    public class DtoMedicalInsurance
    {
        /// <summary>
        /// Number comes before Seria here, so swapped string arguments still compile. Both dates
        /// are nullable and may stay unset.
        /// </summary>
        public DtoMedicalInsurance(string number, string seria, string company, DateTime? dateOfIssue,
                                   DateTime? expiryDate)
        {
            Number = number;
            Seria = seria;
            Company = company;
            DateOfIssue = dateOfIssue;
            ExpiryDate = expiryDate;
        }

        public string Number { get; set; }
        public string Seria { get; set; }
        public string Company { get; set; }
        public DateTime? DateOfIssue { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
