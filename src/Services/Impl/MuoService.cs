using Contracts.DTO.Muo;
using Contracts.Services;
using DB.Dao.Interfaces;

namespace DB.Services.Impl
{
    public class MuoService : IMuoService
    {
        public IMuoPassportDao MuoPassportDao { private get; set; }

        /// <summary>
        /// muoId is the id of the authority's passport (MuoPassport), as in MuoPropertyDao.
        /// </summary>
        public DtoMuoPassport GetPassport(long muoId)
        {
            return MuoPassportDao.Get(muoId).ToDto();
        }
    }
}
