using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    /// Паспорт ОУ: управление - по одной форме на каждый тип самоуправления.
    /// </summary>
    [Serializable]
    public class DtoOuControl
    {
        public IDictionary<SelfGovernmentType, DtoOuControlForm> ControlForms { get; set; }

        /// <summary>
        /// Есть попечительский совет.
        /// </summary>
        public bool HasPopSovet { get; set; }
    }
}
