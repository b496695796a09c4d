// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    ///     Тип выпуска класса. Код не называет ни одного значения.
    /// </summary>
    public enum GraduateType
    {
    }
}
