// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Тип сервера приложения: сервер ОУ, сервер МУО или центральный (региональный) сервер.
    /// The code names the same three kinds in several ways: Local and Ekis are the school server
    /// (both read OuService.GetCurrent()), Kiasuo, Central and MinObr the central one.
    /// </summary>
    public enum ApplicationServerType
    {
        Ou,
        Muo,
        Center,
        Local = Ou,
        Ekis = Ou,
        Kiasuo = Center,
        Central = Center,
        MinObr = Center
    }
}
