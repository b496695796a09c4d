using Contracts.DTO.Muo;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Муниципальные органы управления образованием.
    /// </summary>
    public interface IMuoService
    {
        DtoMuoPassport GetPassport(long muoId);
    }
}
