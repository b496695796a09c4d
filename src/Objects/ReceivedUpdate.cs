/*
 * Records an update received by one application server from another, with its GUID, generation,
 * dates and last sequence number, and converts the record to a DtoMigrationRecord.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Migration;
using Contracts.Utils;

namespace DB.Objects
{
    public class ReceivedUpdate : StuderObject
    {
        [RussianNamesAttribute("Уникальный код", "")]
        public virtual string GUID { get; set; }

        [RussianNamesAttribute("Поколение", "")]
        public virtual int Generation { get; set; }

        [RussianNamesAttribute("Дата принятия", "")]
        public virtual System.DateTime? ReceiveDate { get; set; }

        [RussianNamesAttribute("Дата создания", "")]
        public virtual System.DateTime? CreationDate { get; set; }

        [RussianNamesAttribute("последний номер генератора", "")]
        public virtual long LastSequenceNumber { get; set; }

        [RussianNamesAttribute("кем получено", "")]
        public virtual ApplicationServer ReceivedBy { get;  set; }

        public virtual ApplicationServer ReceivedFrom { get; set; }

        /// <summary>
        /// CreationDate and ReceiveDate must both be set, or Value throws
        /// InvalidOperationException. ReceiveDate becomes text through the default ToString, and
        /// Status is always Passed. LastSequenceNumber and both servers are left out.
        /// </summary>
        public virtual DtoMigrationRecord ToDtoMigrationRecord()
        {
            return new DtoMigrationRecord()
            {
                Code = GUID.GuidToCode(),
                CreateDate = CreationDate.Value,
                ReceiveDate = ReceiveDate.Value.ToString(),
                Generation = Generation,
                Status = MigrationStatus.Passed,
                Id = Id
            };
        }
    }
}
