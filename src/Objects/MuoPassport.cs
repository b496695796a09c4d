/*
 * Holds a passport record for an organization: its name, address, classifier codes, director,
 * deputy, report preparer and curator, plus a link to a regional application server. It is a
 * versioned persistent object. ToDto wraps the data in a DtoMuoPassport whose Main section is
 * built by ToDtoMainPassport. UpdateFromDto copies the same fields back from a DtoMuoMainPassport.
 * The entity and DTO use different names for the same people, so Director maps to Boss, Substitute
 * to Assistent and ReportCreator to Responsible, in both directions.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Muo;


namespace DB.Objects
{
    /// <summary>
    ///     Паспорт МУО
    /// </summary>
    [RussianNames("Паспорт МУО", "")]
    public class MuoPassport : VersionedStuderObject
    {
        /// <summary>
        ///     Наименование организации
        /// </summary>
        [RussianNames("Наименование организации", "")]
        public virtual string MuoName { get; set; }

        /// <summary>
        ///     Адрес
        /// </summary>
        [RussianNames("Адрес", "")]
        public virtual Address Address { get; set; }

        /// <summary>
        ///     ОКПО
        /// </summary>
        [RussianNames("ОКПО", "")]
        public virtual string OKPO { get; set; }

        /// <summary>
        ///     ОКАТО
        /// </summary>
        [RussianNames("ОКАТО", "")]
        public virtual string OKATO { get; set; }

        /// <summary>
        ///     ОКОГУ
        /// </summary>
        [RussianNames("ОКОГУ", "")]
        public virtual string OKOGU { get; set; }

        /// <summary>
        ///     ОКФС
        /// </summary>
        [RussianNames("ОКФС", "")]
        public virtual string OKFS { get; set; }

        /// <summary>
        ///     Руководитель
        /// </summary>
        [RussianNames("Руководитель", "")]
        public virtual string Director { get; set; }

        /// <summary>
        ///     Ответственный по отчетам
        /// </summary>
        [RussianNames("Ответственный по отчетам", "")]
        public virtual string ReportCreator { get; set; }

        /// <summary>
        ///     Должность руководителя
        /// </summary>
        [RussianNames("Должность руководителя", "")]
        public virtual string DirectorJob { get; set; }

        /// <summary>
        ///     Телефон руководителя
        /// </summary>
        [RussianNames("Телефон руководителя", "")]
        public virtual string DirectorPhone { get; set; }

        /// <summary>
        ///     EMail руководителя
        /// </summary>
        [RussianNames("EMail руководителя", "")]
        public virtual string DirectorEmail { get; set; }

        /// <summary>
        ///     Заместитель
        /// </summary>
        [RussianNames("Заместитель", "")]
        public virtual string Substitute { get; set; }

        /// <summary>
        ///     Должность заместителя
        /// </summary>
        [RussianNames("Должность заместителя", "")]
        public virtual string SubstituteJob { get; set; }

        /// <summary>
        ///     Телефон заместителя
        /// </summary>
        [RussianNames("Телефон заместителя", "")]
        public virtual string SubstitutePhone { get; set; }

        /// <summary>
        ///     Куратор КИАСУО
        /// </summary>
        [RussianNames("Куратор КИАСУО", "")]
        public virtual string KiasuoCuratorFio { get; set; }

        /// <summary>
        ///     Апп. сервер
        /// </summary>
        [RussianNames("Апп. сервер", "")]
        public virtual RegionAppServer ApplicationServer { get; set; }

        /// <summary>
        ///     Преобразование в dto
        /// </summary>
        /// <returns></returns>
        public virtual DtoMuoPassport ToDto()
        {
            // Id and Version come from the versioned base class and go into the constructor; only
            // the Main section is filled here, by the private builder below.
            return new DtoMuoPassport(Id, Version) {Main = ToDtoMainPassport()};
        }

        private DtoMuoMainPassport ToDtoMainPassport()
        {
            // A missing Address becomes a null DTO address instead of a dereference failure; every
            // other field is a direct copy of a string, so nulls pass through unchanged.
            var dtoMainPassport = new DtoMuoMainPassport
            {
                Address = Address != null ? Address.ToDtoAddress() : null,
                AssistentFio = Substitute,
                AssistentJobName = SubstituteJob,
                AssistentPhone = SubstitutePhone,
                BossEmail = DirectorEmail,
                BossFio = Director,
                BossJobName = DirectorJob,
                BossPhone = DirectorPhone,
                KuratorFio = KiasuoCuratorFio,
                MuoName = MuoName,
                Okato = OKATO,
                Okfs = OKFS,
                Okogu = OKOGU,
                Okpo = OKPO,
                ResponsibleFio = ReportCreator
            };
            return dtoMainPassport;
        }

        /// <summary>
        ///     Обновление данные из Dto
        /// </summary>
        /// <param name="dto"></param>
        public virtual void UpdateFromDto(DtoMuoMainPassport dto)
        {
            // A null DTO leaves the whole entity unchanged, including its address.
            if (dto == null)
                return;

            // An Address is created before updating so Address.UpdateFromDto always has an
            // instance to call; a passport with no address therefore gains one on its first
            // non-null update, even when dto.Address itself is null.
            if (Address == null)
            {
                Address = new Address();
            }
            Address.UpdateFromDto(dto.Address);
            // Each scalar field is overwritten unconditionally, so a null or empty value in the
            // DTO clears what was stored; there is no partial update that keeps old values for
            // absent fields.
            Substitute = dto.AssistentFio;
            SubstituteJob = dto.AssistentJobName;
            SubstitutePhone = dto.AssistentPhone;
            DirectorEmail = dto.BossEmail;
            Director = dto.BossFio;
            DirectorJob = dto.BossJobName;
            DirectorPhone = dto.BossPhone;
            KiasuoCuratorFio = dto.KuratorFio;
            MuoName = dto.MuoName;
            OKATO = dto.Okato;
            OKFS = dto.Okfs;
            OKOGU = dto.Okogu;
            OKPO = dto.Okpo;
            ReportCreator = dto.ResponsibleFio;
        }
    }
}
