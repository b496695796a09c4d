/*
 * An employee's education document, such as a diploma. Graduation data sits on the entity itself,
 * while the series and number sit in a nested Document component. Converting to
 * DtoEducationDocument flattens that component into two fields. Updating from a DTO writes them
 * back and first creates the component if it is missing.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;
using Contracts.Utils;

namespace DB.Objects
{

    /// <summary>
    ///   
    ///  документ об образовании (диплом и т д )
    ///            </summary>
    [RussianNames("Документ об образовании", "документ об образовании (диплом и т д )")]
    public class EducationDocument : VersionedStuderObject
    {
        [RussianNames("оконченное учреждение", "")]
        public virtual string StudiedIn { get; set; }

        [RussianNames("год окончания", "")]
        public virtual int GraduateYear { get; set; }

        [RussianNames("квалификация по диплому", "")]
        public virtual string Qualification { get; set; }

        [RussianNames("направление (специальность) по диплому", "")]
        public virtual string Specialization { get; set; }

        [RussianNames("тип документа об образовании", "")]
        public virtual EducationDocType EducationDocType { get; set; }

        [RussianNames("Документ", "")]
        public virtual Contracts.DTO.Components.Document Document { get; set; }

        public virtual DtoEducationDocument ToDtoEducationDocument()
        {
            // Number and series are read through SafeGet rather than by direct member access. The
            // other fields, including Id, come straight from the entity.
            var dto = new DtoEducationDocument
                          {
                              DocumentNumber = Document.SafeGet(d=>d.DocumentNumber),
                              DocumentSeria = Document.SafeGet(d => d.DocumentSeria),
                              EducationDocType = EducationDocType,
                              GraduateYear = GraduateYear,
                              Qualification = Qualification,
                              Specialization = Specialization,
                              StudiedIn = StudiedIn,
                              Id = Id
                          };
            return dto;
        }

        public virtual void UpdateFromDto(DtoEducationDocument dto)
        {
            // Without this step, the two assignments below would dereference a null Document. An
            // existing component is reused, and only its number and series are replaced.
            if (Document == null){
                Document = new Contracts.DTO.Components.Document();}

            Document.DocumentNumber = dto.DocumentNumber;
            Document.DocumentSeria = dto.DocumentSeria;
            // Id is never copied from the DTO, so the entity keeps its own identity.
            EducationDocType = dto.EducationDocType;
            GraduateYear = dto.GraduateYear;
            Qualification = dto.Qualification;
            Specialization = dto.Specialization;
            StudiedIn = dto.StudiedIn;
        }
    }
}
