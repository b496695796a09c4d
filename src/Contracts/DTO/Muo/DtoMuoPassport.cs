using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Muo
{
    /// <summary>
    ///     Паспорт МУО.
    /// </summary>
    [Serializable]
    public class DtoMuoPassport : DtoIdentified
    {
        public DtoMuoPassport(long id, long version) : base(id)
        {
            Version = version;
        }

        public long Version { get; set; }

        /// <summary>
        ///     Основные сведения
        /// </summary>
        public DtoMuoMainPassport Main { get; set; }
    }
}
