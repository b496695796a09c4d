/*
 * Flat holder for one worker's raw values read for the Rik83 report. Sex, education and birth date
 * are nullable, and the other members carry the organization, job, rating, rate share and name.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Reports2009.Rik83
{
    internal class RawRik83WorkerInfo
    {
        public long Id { get; set; }
        public Ou Ou { get; set; }
        public Sex? Sex { get; set; }
        public EducationType? Education { get; set; }
        public QualificationType Qualification { get; set; }
        public DateTime? BirthDate { get; set; }
        public Job Job { get; set; }
        public WorkerRating Rating { get; set; }
        public double StavkaPercent { get; set; }
        public JobType JobType { get; set; }
        public Fio Fio { get; set; }
    }
}
