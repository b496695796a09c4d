// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Тип контакта (телефон, e-mail и т.п.) из классификатора.
    /// </summary>
    public enum ContactType
    {
    }
}
