using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// ОУ в списках: наименования, код и признак действующего.
    /// Создаётся также запросом "select new DtoOu(ou.Id, ou.OuName, ou.OuShortName, ou.KiasuoCode, ou.IsActive)".
    /// </summary>
    [Serializable]
    public class DtoOu : DtoIdentified
    {
        public DtoOu(long id, string name, string shortName, string kiasuoCode, bool isActive)
            : base(id)
        {
            Name = name;
            ShortName = shortName;
            KiasuoCode = kiasuoCode;
            IsActive = isActive;
        }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public string KiasuoCode { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Последний статус недействующего ОУ; null у действующего.
        /// </summary>
        public string Status { get; set; }
    }
}
