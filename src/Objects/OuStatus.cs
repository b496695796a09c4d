/*
 * A versioned status entry for an Ou, holding a change date, status text and comment.
 * UpdateFromDto copies only those three values and leaves Ou untouched.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;


namespace DB.Objects
{
    [RussianNamesAttribute("Статус ОУ")]
    public class OuStatus : VersionedStuderObject
    {
        public virtual Ou Ou { get; set; }

        public virtual DateTime ChangeDate { get; set; }

        public virtual string Status { get; set; }

        public virtual string Comment { get; set; }

        public virtual void UpdateFromDto(DtoOuStatus dto)
        {
            ChangeDate = dto.ChangeDate;
            Status = dto.Status;
            Comment = dto.Comment;
        }
    }
}
