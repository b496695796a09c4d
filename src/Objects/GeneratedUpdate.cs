/*
 * Records an update package this server produced for another application server, with its sequence
 * number, generation, confirmation flag, creation date and origin. SetGeneratedUpdateProperties
 * stamps these values onto a replication Replica, while ToDtoMigrationRecord turns them into a
 * migration list entry.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Migration;
using Contracts.DTO.Replication;
using Contracts.Utils;

namespace DB.Objects
{
	/// <summary>
	/// Пакет обновлений генерируемый этим сервером, и предназначенный для другого сервера.
	/// </summary>
    public class GeneratedUpdate : StuderObject
    {
		[RussianNames("последний номер генератора")]
		public virtual long LastSequenceNumber { get; set; }

		[RussianNames("Код обновления")]
		public virtual string GUID { get; set; }

		[RussianNames("Поколение")]
		public virtual int Generation { get; set; }

		[RussianNames("Подтверждено")]
		public virtual bool Confirmed { get; set; }

		[RussianNames("Дата содания")]
		public virtual DateTime? GenerationDate { get; set; }
		
        [RussianNames("Создано в ответ на")]
        public virtual string ReplyTo { get; set; }

		[RussianNames("кем создано")]
		public virtual ApplicationServer GeneratedBy { get; set; }

		public virtual ApplicationServer GeneratedFor { get; set; }

        /// <summary>
        /// Requires GeneratedFor, GeneratedBy and GenerationDate to be set: a null server reference
        /// throws NullReferenceException, and a null date throws InvalidOperationException from
        /// .Value.
        /// </summary>
        public virtual void SetGeneratedUpdateProperties(Replica replica)
        {
            replica.GeneratedForAppServerId = GeneratedFor.Id;
            replica.GenerationDate = GenerationDate.Value;
            replica.Generation = Generation;
            replica.GUID = GUID;
            replica.ReplyTo = ReplyTo;
            replica.LastSequenceNumber = LastSequenceNumber;
            replica.GeneratedByAppServerId = GeneratedBy.Id;
        }

        public virtual DtoMigrationRecord ToDtoMigrationRecord()
        {
            // Status is ToImport when Confirmed is true and Exported otherwise; ReceiveDate is
            // always empty, and both GeneratedFor and GenerationDate must be non-null.
            return new DtoMigrationRecord
            {
                GeneratedFor = GeneratedFor.Code,
                Generation = Generation,
                Status = Confirmed ? MigrationStatus.ToImport : MigrationStatus.Exported,
                CreateDate = GenerationDate.Value,
                ReceiveDate = string.Empty,
                Code = Utils.GuidToCode(GUID),
                Id = Id
            };
        }
    }
}
