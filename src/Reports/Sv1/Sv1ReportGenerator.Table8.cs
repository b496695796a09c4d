/*
 * Builds Table 8 of the SV-1 report: the D-4 report generator runs over the evening schools in
 * ouList, and each line of its table is copied into a new Table 8 line with its number, name, and
 * city, village and combined values. The D4ReportGenerator property must be set before FillTable8
 * runs.
 */
using System.Linq;
using Contracts.DTO.Reports.D4;
using Contracts.DTO.Reports.Sv1;
using Contracts.DTO.Reports.Xsd;
using DB.Reports.D4;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator
    {
        public D4ReportGenerator D4ReportGenerator { private get; set; }

        /// <summary>
        /// Table 8 is the D-4 material base of the evening schools, as the 2009 SV-1 builds it.
        /// Without evening schools it stays empty.
        /// </summary>
        private void FillTable8(SV1Data result)
        {
            var eveningSchools = ouList.Where(ou => ou.IsEveningSchool).ToList();
            if (eveningSchools.Count == 0)
                return;
            // The study year is loaded again through StudyYearDao by its id before it goes to
            // Generate, and the returned report is cast to D4ReportData.
            var d4 = (D4ReportData) D4ReportGenerator.Generate(eveningSchools, StudyYearDao.Get(result.StudyYear.Id));
            foreach (var line in d4.Table)
                result.Table8.Add(new Sv1Table8Line
                                      {
                                          LineNumber = line.LineNumber,
                                          Name = line.Name,
                                          City = line.City,
                                          Village = line.Village,
                                          CityAndVillage = line.CityAndVillage
                                      });
        }
    }
}
