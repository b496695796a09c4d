// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    ///     Тип классного руководства. Код не называет ни одного значения.
    /// </summary>
    public enum ClassMasterType
    {
    }
}
