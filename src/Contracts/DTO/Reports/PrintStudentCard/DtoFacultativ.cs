using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Факультатив, который посещал ученик, и учебный год.
    /// </summary>
    [Serializable]
    public class DtoFacultativ
    {
        public DtoFacultativ(int yearNumber, string subject)
        {
            YearNumber = yearNumber;
            Subject = subject;
        }

        public int YearNumber { get; set; }
        public string Subject { get; set; }
    }
}
