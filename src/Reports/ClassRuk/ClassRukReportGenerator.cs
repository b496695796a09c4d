/*
 * Builds the class-master listing for the current institution at a date. For each class active
 * then, ordered by its master's family name, it adds a row with the master's full name, registry
 * number, class text and student count; classes without a class master get no row. The optional
 * signer's name and job go in the header. With group set, rows of the same master are merged into
 * one.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.ClassRuk;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.ClassRuk
{
    /// <summary>
    /// Отчет по классному руководству
    /// </summary>
    public class ClassRukReportGenerator : ReportGenerator
    {
        public IStavkaDao StavkaDao { private get; set; }
        public ISchoolClassDao SchoolClassDao { private get; set; }

        /// <summary>
        /// Unsupported; the report is built through Generate.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }
        
        public ClassRukReportData Generate(bool group, long? signerStavkaId, DateTime date)
        {
            // A null signer id leaves the signer's name and job empty.
            Stavka signer = signerStavkaId == null ? null : StavkaDao.Get((long)signerStavkaId);

            var charReport = new ClassRukReportData
            {
                Fio = signer != null ? signer.Worker.Person.Fio.ShortFio : String.Empty,
                Job = signer != null ? signer.Job.ToString() : String.Empty,

                OuName = OuDao.Get(ContextService.OuId).OuName,
                Now = date.ToShortDateString(),
                InfoList = new List<ClassRukInfo>()
            };

            IList<SchoolClass> schoolClasses = session.CreateQuery(@"from SchoolClass s where :date between s.Period.BeginDate
                                                and s.Period.EndDate
                                                and s.StudyPlan.Ou.Id = :ouId 
                                                order by s.ClassMaster.Person.Fio.Family")
                .SetParameter("date", date)
                .SetParameter("ouId", ContextService.OuId)
                .List<SchoolClass>();
            foreach (SchoolClass sc in schoolClasses)
            {
                ClassRukInfo info = new ClassRukInfo();
                if (sc.ClassMaster != null)
                {
                    info.Fio = sc.ClassMaster.Person.Fio.LongFio;
                    info.RegNumber = sc.ClassMaster.RegistryNumber;
                    info.Classes = sc.Text;
                    info.QuantityOfStudent = SchoolClassDao.GetStudentCount(sc.Id, date);
                    charReport.InfoList.Add(info);
                }
                if (group)
                {
                    // Merging works on a copy so entries can be removed from InfoList while it is
                    // enumerated. Earlier rows with the same full name are removed and folded into
                    // the current class's row. The merged row therefore sits where the master's
                    // last class falls, e.g. "7Б, 5А" when 5А came first.
                    List<ClassRukInfo> tempInfoList = new List<ClassRukInfo>(charReport.InfoList);
                    tempInfoList.Remove(info);
                    foreach (ClassRukInfo i in tempInfoList)
                    {
                        if (info.Fio == i.Fio)
                        {
                            charReport.InfoList.Remove(i);
                            info.Classes += String.Format(", {0}", i.Classes);
                            info.QuantityOfStudent += i.QuantityOfStudent;
                        }
                    }
                }
            }
            return charReport;
        }
    }
}
