// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Объект с версией
    /// </summary>
    public interface IHasVersion
    {
        long Version { get; set; }
    }
}
