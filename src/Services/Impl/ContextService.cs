using System;
using Contracts.DTO;
using Contracts.Services;
using DB.Dao.Interfaces;

namespace DB.Services.Impl
{
    /// <summary>
    /// The working context: the caller sets the date, school, authority, study plan, study year and
    /// server type; the application server is the database owner's, read from the data.
    /// </summary>
    public class ContextService : IContextService
    {
        private DateTime? now;

        public IApplicationServerDao ApplicationServerDao { private get; set; }

        /// <summary>
        /// The date the caller set; until one is set, the current time.
        /// </summary>
        public DateTime Now
        {
            get { return now ?? DateTime.Now; }
            set { now = value; }
        }

        public long OuId { get; set; }

        /// <summary>
        /// Id of the authority's passport (MuoPassport).
        /// </summary>
        public long MuoId { get; set; }

        public long StudyPlanId { get; set; }

        public DtoStudyYear StudyYear { get; set; }

        public ApplicationServerType ServerType { get; set; }

        /// <summary>
        /// The server whose security key holds the private key, i.e. the database owner.
        /// </summary>
        public long GetAppServerId()
        {
            return ApplicationServerDao.GetDbOwnerId();
        }
    }
}
