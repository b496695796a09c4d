using System;
using Contracts.DTO;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Контекст работы: текущие дата, ОУ, МУО, учебный план и год, тип сервера.
    /// </summary>
    public interface IContextService
    {
        DateTime Now { get; }
        long OuId { get; }
        long MuoId { get; }
        long StudyPlanId { get; }
        DtoStudyYear StudyYear { get; }
        ApplicationServerType ServerType { get; }
        long GetAppServerId();
    }
}
