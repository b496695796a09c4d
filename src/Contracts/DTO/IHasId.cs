// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Объект с ключом
    /// </summary>
    public interface IHasId
    {
        long Id { get; }
    }
}
