/*
 * Persistent entity with no behavior that ties a Worker and a StudyYear to an optional
 * ProfileSubject (null when unset) and three independent boolean flags, Row36, Row37 and Row39.
 */
using System.Linq.Expressions;
using Contracts;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.SchoolPreparation;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace DB.Objects
{
    public class Rik83DataHelper : VersionedStuderObject
    {
        public virtual Worker Worker { get; set; }
        public virtual StudyYear StudyYear { get; set; }
        public virtual Rik83SubjectType? ProfileSubject { get; set; }
        public virtual bool Row36 { get; set; }
        public virtual bool Row37 { get; set; }
        public virtual bool Row39 { get; set; }
    }
}
