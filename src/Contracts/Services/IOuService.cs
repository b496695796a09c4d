using Contracts.DTO;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Образовательные учреждения.
    /// </summary>
    public interface IOuService
    {
        /// <summary>
        /// ОУ, на сервере которого идет работа.
        /// </summary>
        DtoOu GetCurrent();
    }
}
