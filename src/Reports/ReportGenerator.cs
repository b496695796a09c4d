/*
 * Base for report builders. A caller passes a list of Ou and a study year (as an id or a
 * StudyYear), the subclass builds the report in the abstract DoGenerate, and Generate then
 * attaches regional header parameters when the result is a DtoMuoReport. Data access and context
 * services are supplied through property setters and read only inside this class hierarchy.
 * FillParams builds header values for a single Ou, and Sum adds a list of reports together.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Reports;
using Contracts.Expressions;
using Contracts.Services;
using DB.Dao;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.ReportSum;
using DB.Services.Interfaces;

namespace DB.Reports
{
    public abstract class ReportGenerator : BaseDao
    {
        public IStringService StringService { protected get; set; }
        public IOuDao OuDao { protected get; set; }
        public IStudyYearDao StudyYearDao { protected get; set; }
        public IMuoPassportDao MuoPassportDao { protected get; set; }
        public IContextService ContextService { protected get; set; }
        public IApplicationServerDao ApplicationServerDao { protected get; set; }

        /// <summary>
        /// Entry point by id: loads the year and passes it to the virtual Generate, so any override
        /// of Generate also applies here.
        /// </summary>
        public DtoReport DoGenerate(IList<Ou> ouList, long studyYearId)
        {
            StudyYear year = StudyYearDao.Get(studyYearId);
            return Generate(ouList, year);
        }

        public virtual DtoReport Generate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            // Because year is a StudyYear rather than a long, overload resolution picks the
            // protected abstract DoGenerate.
            var report = DoGenerate(notVerifiedOuList, year);
            if (report is DtoMuoReport)
            {
                ((DtoMuoReport)report).Parameters = FillParamsMuo(notVerifiedOuList, year);
            }
            return report;
        }

        protected abstract DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year);

        /// <summary>
        /// ou.Passport must be non-null, since every code field comes from it.
        /// </summary>
        protected ReportParameters FillParams(Ou ou)
        {
            return new ReportParameters
                       {
                           OuName = ou.OuName,
                           OKATO = ou.Passport.OKATO,
                           OKFS = ou.Passport.OKFS,
                           OKOGU = ou.Passport.OKOGU,
                           OKPO = ou.Passport.OKPO,
                           OuAddress = StringService.ToOrgAddressString(ou.Passport.Address),
                           Phone = ou.Passport.Phone                           
                       };
        }

        protected RegionReportParameters FillParamsMuo(IList<Ou> ouList, StudyYear studyYear)
        {
            // On a MinObr server, the context's own server id is used even for an empty list. On
            // other server types, the first Ou's ApplicationServer.Parent supplies the id, so the
            // remaining entries do not affect the choice, and an empty list skips straight to the
            // fallback.
            if (ouList.Any() || ContextService.ServerType == Contracts.Services.ApplicationServerType.MinObr)
            {
                var appServerId = ContextService.ServerType == Contracts.Services.ApplicationServerType.MinObr
                                      ? ContextService.GetAppServerId()
                                      : ouList[0].ApplicationServer.Parent.Id;
                var muoPassport = MuoPassportDao.GetByAppServerId(appServerId);
                // If no passport is found, the fallback below returns only the report date.
                if(muoPassport!=null)
                {
                    return new RegionReportParameters
                               {
                                   BossFio = muoPassport.Director,
                                   ExecFio = muoPassport.ReportCreator,
                                   Okato = muoPassport.OKATO,
                                   Okpo = muoPassport.OKPO,
                                   Okogu = muoPassport.OKOGU,
                                   OrgAddr = muoPassport.Address != null ? StringService.ToOrgAddressString(muoPassport.Address) : string.Empty,
                                   OrganizationName = muoPassport.MuoName,
                                   OrgTel = muoPassport.DirectorPhone,
                                   ReportDate = studyYear.GosReportDate
                               };
                }
            }
            return new RegionReportParameters
                       {
                           ReportDate = studyYear.GosReportDate
                       };
        }

        /// <summary>
        /// Values of type ReportError are ignored by the summator while the reports are added
        /// together.
        /// </summary>
        public virtual DtoReport Sum(IList<DtoReport> reports)
        {
            return Summator.Configure().Ignore<ReportError>().Sum(reports);
        }
    }
}
