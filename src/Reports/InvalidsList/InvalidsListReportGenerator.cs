/*
 * Builds a report listing students who have an invalid deviation recorded, across a list of
 * organizations. Calculate picks a header name from the server type, then walks the organizations
 * sorted by short name. For each one, DoInvalids queries its students and turns them into rows. A
 * counter shared across all organizations numbers the rows in one continuous run.
 */
using System.Collections.Generic;
using DB.Objects;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.InvalidsList;


namespace DB.Reports.InvalidsList
{
   public class InvalidsListReportGenerator :ReportGenerator
   {
			public Contracts.Services.IMuoService MuoService { private get; set; }
			public Contracts.Services.IOuService OuService { private get; set; }


		  /// <summary>
		  /// The study year is not used; the result depends only on the list and the current date.
		  /// </summary>
		  protected override Contracts.DTO.Reports.DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
		  {
		      return Calculate(notVerifiedOuList);
		  }

			public InvalidsListReportSerializableData Calculate(IList<Ou> ouList)
			{
				var name = string.Empty;
				// For any other server type, the name stays empty.
				switch (ContextService.ServerType)
				{
					case Contracts.Services.ApplicationServerType.Ekis:
						name = OuService.GetCurrent().ShortName;
						break;
					case Contracts.Services.ApplicationServerType.Muo:
						name = MuoService.GetPassport(ContextService.MuoId).Main.MuoName;
						break;
					case Contracts.Services.ApplicationServerType.Center:
						 name = "Центр";
						break;
				}
				var result = new InvalidsListReportSerializableData()
				{
					Invalids = new List<InvalidReportData>(),
					MuoName = name
				};
				var counter = 1;
				// The counter is passed by ref so numbering continues across organizations: if the
				// first yields rows 1–3, the next starts at 4.
				foreach ( var ou in ouList.OrderBy( o => o.OuShortName ) ) result.Invalids.AddRange( DoInvalids( ou, ref counter ) );
				return result;
			}

			private IList<InvalidReportData> DoInvalids( Ou ou, ref int number)
			{
				// Keeps a student only if both the class period and the organization enrollment
				// cover ContextService.Now. Rows are sorted by family name, then given name, then
				// the Surname field.
				var allInvalids = session.CreateQuery(@"
select sic
from StudentInClass sic, StudentInOu sio
where sio.Ou.Id=:ouId
and sic.Student.Id=sio.Student.Id
and sic.Student.Deviation is not null
and sic.Student.Deviation.Invalid is not null
and (:date between sic.Period.BeginDate and sic.Period.EndDate)
and (:date between sio.Period.BeginDate and sio.Period.EndDate)
order by sic.Student.Person.Fio.Family, sic.Student.Person.Fio.Name, sic.Student.Person.Fio.Surname
")
				 .SetParameter("ouId", ou.Id)
					.SetParameter("date", ContextService.Now).List<StudentInClass>();
				var result = new List<InvalidReportData>();
				foreach (var sic in allInvalids)
				{
					// BirthDate becomes an empty string when unknown; Remarks comes from an
					// explicit conversion through BaseDtoDictionaryItem to string.
					var invalidData = new InvalidReportData
					{
						Number = number++,
						BirthDate = sic.Student.Person.BirthDate.HasValue ? sic.Student.Person.BirthDate.Value.ToShortDateString() : string.Empty,
						ClassName = sic.GetClassText(),
						Fio = sic.Student.Person.LongFio,
						LivingAddress = StringService.ToPersonAddressString(sic.Student.LiveAddress),
            OuKiasuoCode = ou.KiasuoCode,
						OuShortName = ou.OuShortName,
						StudyType = sic.StudyType.GetText(),
						Remarks = (string)(BaseDtoDictionaryItem)sic.Student.Deviation.Invalid
					};
					result.Add(invalidData);
				}
				return result;
			}
	 }
}
