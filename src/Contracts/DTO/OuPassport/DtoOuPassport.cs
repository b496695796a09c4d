using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    ///     Паспорт ОУ. Id и Version - ключ и версия самого ОУ.
    /// </summary>
    [Serializable]
    public class DtoOuPassport : DtoIdentified
    {
        /// <summary>
        ///     Создаёт паспорт с общими сведениями, в которых уже заданы наименования и код ОУ.
        ///     OuControl остаётся пустым.
        /// </summary>
        public DtoOuPassport(long ouId, string name, string shortName, string kiasuoCode, long ouVersion)
            : base(ouId)
        {
            Version = ouVersion;
            GeneralData = new DtoGeneralData
                              {
                                  Name = name,
                                  ShortName = shortName,
                                  KiasuoCode = kiasuoCode
                              };
        }

        public long Version { get; set; }

        public DtoGeneralData GeneralData { get; set; }
        public DtoAdditionalInfo AdditionalInfo { get; set; }
        public DtoCodes Codes { get; set; }
        public DtoOuControl OuControl { get; set; }
        public List<DtoOuDocument> Documents { get; set; }
        public List<DtoOrganizationInOu> Organizations { get; set; }
    }
}
