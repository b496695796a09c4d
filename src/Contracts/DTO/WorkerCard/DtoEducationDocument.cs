using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    /// Документ работника об образовании (диплом и т. п.).
    /// </summary>
    [Serializable]
    public class DtoEducationDocument : DtoIdentified
    {
        public string StudiedIn { get; set; }
        public int GraduateYear { get; set; }
        public string Qualification { get; set; }
        public string Specialization { get; set; }
        public EducationDocType EducationDocType { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSeria { get; set; }
    }
}
