// ReSharper disable once CheckNamespace
namespace Contracts.QueryDesigner
{
    /// <summary>
    /// Конструктор запросов.
    /// </summary>
    public interface IQueryDesignerService
    {
        ClassSchema GetClassSchema();
    }
}
