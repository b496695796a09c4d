// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Кем родитель приходится ученику (справочник ParentTypeEx).
    /// </summary>
    public enum ParentType
    {
    }
}
