using Contracts.DTO;
using Contracts.Services;
using DB.Dao.Interfaces;

namespace DB.Services.Impl
{
    public class OuService : IOuService
    {
        public IOuDao OuDao { private get; set; }
        public IContextService ContextService { private get; set; }

        /// <summary>
        /// The school whose application server owns the database.
        /// </summary>
        public DtoOu GetCurrent()
        {
            return OuDao.GetDtoByAppServerId(ContextService.GetAppServerId());
        }
    }
}
