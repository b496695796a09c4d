/*
 * Builds the graduates distribution report: for each given school it counts where graduates went
 * after base school and after full school, and which leaving documents they got, then appends a
 * summed ИТОГО row to each list. Calculate picks the area heading from the server type and calls
 * DoAfterBase and DoAfterFull once per school. Both pass a list of activity records and a head
 * count to FillSchoolGraduatesDistribution. The count and list queries share queryMainString, so
 * each count and its list cover the same student-to-order rows for one school, study year and set
 * of order types.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.GraduatesDistribution;
using Contracts.Services;
using DB.Dao;
using DB.Objects;

namespace DB.Reports.GraduatesDistribution
{
    public partial class GraduatesDistributionReportGenerator : ReportGenerator
    {
        /// <summary>
        /// HQL tail shared by the count and list queries. It starts from student-to-order links,
        /// left-joins each order's info, and keeps rows for one OU and study year whose order type
        /// is in :ots and whose order has no CancelledBy. Callers prepend only a select clause.
        /// </summary>
        private const string queryMainString = "from StudentToOrder sto left join sto.Order.OrderInfo as oi\r\n" +
                                                "where oi.Ou.Id=:ouId and oi.StudyYear.Id=:syId and oi.OrderType in (:ots) and oi.CancelledBy is null";

        /// <summary>
        /// Set from outside and read only inside; gives the area name when running on a Muo server.
        /// </summary>
        public IMuoService MuoService { private get; set; }
        /// <summary>
        /// Set from outside and read only inside; gives the area name when running on a Local
        /// server.
        /// </summary>
        public IOuService OuService { private get; set; }

        /// <summary>
        /// Passes the given schools through unchanged; the report comes from Calculate.
        /// </summary>
        protected override Contracts.DTO.Reports.DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            return Calculate(notVerifiedOuList, year);
        }

        public GraduatesDistributionReportSerializableData Calculate(IList<Ou> ouList, StudyYear year)
        {
            // A Local server shows its current school's short name, a Muo server the name from the
            // passport of the context's Muo, and a Kiasuo server the fixed text. Any other server
            // type leaves the heading empty.
            var areaName = string.Empty;
            switch (ContextService.ServerType)
            {
                case ApplicationServerType.Local:
                    areaName = OuService.GetCurrent().ShortName;
                    break;
                case ApplicationServerType.Muo:
                    areaName = MuoService.GetPassport(ContextService.MuoId).Main.MuoName;
                    break;
                case ApplicationServerType.Kiasuo:
                    areaName = "Центр";
                    break;
            }

            var result = new GraduatesDistributionReportSerializableData
                                                {
                                                        BaseSchool = new List<BaseSchoolGraduatesDistribution>(),
                                                        FullSchool = new List<FullSchoolGraduatesDistribution>(),
                                                        StudyYear = year.YearNumber,
                                                        MuoName = areaName
                                                };
            // Each school adds exactly one row to each list, in ouList order, so the two lists
            // stay index-aligned until the totals are added.
            foreach (var ou in ouList)
            {
                result.BaseSchool.Add(DoAfterBase(ou, year.Id));
                result.FullSchool.Add(DoAfterFull(ou, year.Id));
            }

            // The total row is appended only after the loop, so it is never summed into itself.
            // Each field is a plain sum over the school rows; for example, PTU counts of 3 and 5
            // give 8.
            var totalBase = new BaseSchoolGraduatesDistribution { OuName = "ИТОГО" };
            foreach (var sum in result.BaseSchool)
            {
                totalBase.Attestat5 += sum.Attestat5;
                totalBase.EveningSchool += sum.EveningSchool;
                totalBase.In10Class += sum.In10Class;
                
                totalBase.Attestat += sum.Attestat;
                totalBase.Colony += sum.Colony;
                totalBase.Courses += sum.Courses;
                totalBase.NoWorkNoStudy += sum.NoWorkNoStudy;
                totalBase.OutOfRF += sum.OutOfRF;
                totalBase.PTU += sum.PTU;
                totalBase.Spravka += sum.Spravka;
                totalBase.SSUZ += sum.SSUZ;
                totalBase.Work += sum.Work;
                totalBase.Other += sum.Other;
                totalBase.Total += sum.Total;
            }
            result.BaseSchool.Add(totalBase);

            // Same summing for the full-school list, over its own set of fields.
            var totalFull = new FullSchoolGraduatesDistribution { OuName = "ИТОГО" };
            foreach (var sum in result.FullSchool)
            {
                totalFull.Gold += sum.Gold;
                totalFull.Silver += sum.Silver;
                totalFull.VSRF += sum.VSRF;
                totalFull.VUZ += sum.VUZ;

                totalFull.Attestat += sum.Attestat;
                totalFull.Colony += sum.Colony;
                totalFull.Courses += sum.Courses;
                totalFull.NoWorkNoStudy += sum.NoWorkNoStudy;
                totalFull.OutOfRF += sum.OutOfRF;
                totalFull.PTU += sum.PTU;
                totalFull.Spravka += sum.Spravka;
                totalFull.SSUZ += sum.SSUZ;
                totalFull.Work += sum.Work;
                totalFull.Other += sum.Other;
                totalFull.Total += sum.Total;
            }
            result.FullSchool.Add(totalFull);

            return result;
        }

        /// <summary>
        /// Fills one base-school row for the school from its short name, its after-base activity
        /// records and its head count for the study year.
        /// </summary>
        private BaseSchoolGraduatesDistribution DoAfterBase(Ou ou, long studyYearId)
        {
            var result = new BaseSchoolGraduatesDistribution();
            FillSchoolGraduatesDistribution(result, ou.OuShortName, GetAfterBaseSchoolActivities(ou.Id, studyYearId), GetAfterBaseSchoolActivitiesTotal(ou.Id, studyYearId));
            return result;
        }

        private FullSchoolGraduatesDistribution DoAfterFull(Ou ou, long studyYearId)
        {
            var result = new FullSchoolGraduatesDistribution();
            FillSchoolGraduatesDistribution(result, ou.OuShortName, GetAfterFullSchoolActivities(ou.Id, studyYearId), GetAfterFullSchoolActivitiesTotal(ou.Id, studyYearId));
            return result;
        }

        /// <summary>
        /// Fills the fields shared by both row types, and uses the runtime type to fill the fields
        /// only one type has. Other starts at the head count minus the number of records, and each
        /// record whose activity matches none of the known texts adds one. For example, total 30,
        /// 28 records and 3 unknown texts give Other = 2 + 3 = 5.
        /// </summary>
        private static void FillSchoolGraduatesDistribution(
            SchoolGraduatesDistribution result,
            string ouName,
            IList<AfterSchool> afterSchools,
            long total
        )
        {
            bool isBaseSchool = result is BaseSchoolGraduatesDistribution;
            BaseSchoolGraduatesDistribution baseSchool = result as BaseSchoolGraduatesDistribution;
            bool isFullSchool = result is FullSchoolGraduatesDistribution;
            FullSchoolGraduatesDistribution fullSchool = result as FullSchoolGraduatesDistribution;

            result.OuName = ouName;
            result.Total = total;
            result.Other = total - afterSchools.Count;

            // Activity texts are compared exactly, so a value that differs in case or spacing
            // falls into Other.
            foreach (AfterSchool aS in afterSchools)
            {
                if ((string)aS.AfterSchoolActivity == "Обучается в ПТУ")
                {
                    result.PTU++;
                }
                else if ((string)aS.AfterSchoolActivity == "Обучается в ССУЗ")
                {
                    result.SSUZ++;
                }
                else if ((string)aS.AfterSchoolActivity == "Обучается на профессиональных курсах")
                {
                    result.Courses++;
                }
                else if ((string)aS.AfterSchoolActivity == "Работает")
                {
                    result.Work++;
                }
                else if ((string)aS.AfterSchoolActivity == "Не работает и не учится")
                {
                    result.NoWorkNoStudy++;
                }
                else if ((string)aS.AfterSchoolActivity == "Обучается в 10 классе")
                {
                    // Tenth-class and evening-school entries count only on base-school rows. On a
                    // full-school row they still match this branch, so they are counted nowhere,
                    // not even in Other.
                    if (isBaseSchool)
                        baseSchool.In10Class++;
                }
                else if ((string)aS.AfterSchoolActivity == "Обучается в вечерней школе")
                {
                    if (isBaseSchool)
                        baseSchool.EveningSchool++;
                }
                else if ((string)aS.AfterSchoolActivity == "Обучается в ВУЗе")
                {
                    // University and army entries count only on full-school rows; on base-school
                    // rows they are matched and dropped in the same way.
                    if (isFullSchool)
                        fullSchool.VUZ++;
                }
                else if ((string)aS.AfterSchoolActivity == "Служит в ВС РФ")
                {
                    if (isFullSchool)
                        fullSchool.VSRF++;
                }
                else if ((string)aS.AfterSchoolActivity == "Выезд за пределы РФ")
                {
                    result.OutOfRF++;
                }
                else if ((string)aS.AfterSchoolActivity == "Колония, спецучреждение")
                {
                    result.Colony++;
                }
                else
                {
                    result.Other += 1;
                }

                // Document counts do not depend on the activity branch above. A record with no
                // document, or with a document type not listed for this row type, adds to no
                // document field.
                if (isBaseSchool)
                {
                    if (aS.GraduateDocument != null)
                    {
                        switch (aS.GraduateDocument.Value)
                        {
                            case GraduateDocumentType.Attestat:
                                result.Attestat++;
                                break;

                            case GraduateDocumentType.SpravkaBase:
                                result.Spravka++;
                                break;

                            case GraduateDocumentType.Attestat5:
                                baseSchool.Attestat5++;
                                break;
                        }
                    }
                }

                if (isFullSchool)
                {
                    if (aS.GraduateDocument != null)
                    {
                        switch (aS.GraduateDocument.Value)
                        {
                            // On full-school rows a Diplom is counted in the Attestat field, and
                            // Spravka, not SpravkaBase, feeds the Spravka field.
                            case GraduateDocumentType.Diplom:
                                fullSchool.Attestat++;
                                break;

                            case GraduateDocumentType.Spravka:
                                fullSchool.Spravka++;
                                break;

                            case GraduateDocumentType.Gold:
                                fullSchool.Gold++;
                                break;

                            case GraduateDocumentType.Silver:
                                fullSchool.Silver++;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the student ids on the matching rows for one school and year; orderTypes becomes
        /// the :ots list.
        /// </summary>
        private long GetAfterSchoolActivitiesTotal(long ouId, long studyYearId, OrderType[] orderTypes)
        {
            var q = string.Format("select count(sto.Student.Id) {0}", queryMainString);

            return session.CreateQuery(q)
                    .SetParameter("ouId", ouId)
                    .SetParameter("syId", studyYearId)
                    .SetParameterList("ots", orderTypes)
                    .UniqueResult<long>();
        }

        /// <summary>
        /// Returns the chosen student property for each matching row as AfterSchool records. The
        /// property name is placed directly into the HQL text, so it must name a property of
        /// Student.
        /// </summary>
        private IList<AfterSchool> GetAfterSchoolActivities(long ouId, long studyYearId, string studentActivityPropertyName, OrderType[] orderTypes)
        {
            var q = string.Format("select sto.Student.{0} {1}", studentActivityPropertyName, queryMainString);

            return session.CreateQuery(q)
                    .SetParameter("ouId", ouId)
                    .SetParameter("syId", studyYearId)
                    .SetParameterList("ots", orderTypes)
                    .List<AfterSchool>();
        }
    }
}
