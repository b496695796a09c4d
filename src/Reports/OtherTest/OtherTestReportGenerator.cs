/*
 * Builds the report for one test from the students who take it in the given schools on the current
 * date. Rows are loaded, given passport text from GetPassportsText, then shaped into student
 * groups (one per subject or one overall) and per-school subject counts ending in a totals row.
 * Only Generate produces the report, since DoGenerate throws.
 */
using System;
using NHibernate;
using System.Linq;
using System.Collections.Generic;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Ege;
using Contracts.DTO.Reports;
using Contracts.DTO.Students;
using DB.Objects;
using DB.Reports.Ege;
using StudyClass = DB.Objects.SchoolClass;

namespace DB.Reports.OtherTest
{
	public class OtherTestReportGenerator : ReportGenerator
	{
		protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
		{
			// Callers must use Generate, which needs the test id and grouping flag.
			throw new NotImplementedException("Отчет генерируется другим методом");
		}


		public DtoEgeReport Generate(IList<Ou> ouList, bool bySubjects, long testId)
		{
			// A query row holds one participant's subject, so a student taking two subjects yields
			// two rows. The class label is type then letter, so 11 and "А" give "11А". A missing
			// birth date or subject becomes an empty string.
			var students = session.CreateQuery(
				@"select tp.StudentInClass.Student.Id, tp.StudentInClass.Student.Person.Fio, tp.StudentInClass.Student.Person.BirthDate,
tp.StudentInClass.SchoolClass.ClassType, tp.StudentInClass.SchoolClass.Letter, tp.Subject.Text, tp.StudentInClass.SchoolClass.StudyPlan.Ou.OuShortName
from TestParticipant tp
where tp.Test.Id=:testId
and :now between tp.StudentInClass.Period.BeginDate and tp.StudentInClass.Period.EndDate
and tp.StudentInClass.SchoolClass.StudyPlan.Ou.Id in (:ous)
")
				.SetParameter("testId", testId)
				.SetParameter("now", ContextService.Now)
				.SetParameterList("ous", ouList.Select(t => t.Id).ToList())
				.List<object[]>()
				.Select(t => new TempEgeStudent
				{
					Id = (long) t[0],
					Fio = ((Fio)t[1]).LongFio,
					BirthDate = ((DateTime?)t[2]).HasValue ? ((DateTime?)t[2]).Value.ToShortDateString() : string.Empty,
					SchoolClass = string.Format("{0}{1}", (byte)t[3], t[4]),
					Subject = (string)t[5] ?? string.Empty,
					Ou = (string)t[6],
				})
				.OrderBy(t => t.Id)
				.ToList();

			// Ids are made distinct so each student is looked up once.
			var studentPassports = GetPassportsText(students.Select(t => t.Id).Distinct().ToList());

			foreach (var student in students)
			{
				// Students without a passport document get placeholder text instead.
				var doc = studentPassports.ContainsKey(student.Id) ? studentPassports[student.Id] : "данные не заполнены";
				student.Passport = doc;
			}

			var studentsCty = students.GroupBy(t => t.Subject).Select(t => t.Select(s => s));
			// Without bySubjects, one group holds every row and has an empty subject name. Inside
			// a group, rows merge by student id, and Subjects joins their subject names with the
			// leading separator trimmed at each step. For example, rows "Math" then "Physics" give
			// "Math, Physics". Total counts distinct ids.
			var cty = (bySubjects ? studentsCty : new List<IEnumerable<TempEgeStudent>>{students})
					.Select(g => new DtoEgeReportGroup
						{
							Subject = bySubjects ? g.First().Subject : string.Empty,
							Students = g.
								GroupBy(t => t.Id).Select(t => new DtoEgeReportStudent
								{
									Fio = t.First().Fio,
									BirthDate = t.First().BirthDate,
									Passport = t.First().Passport,
									SchoolClass = t.First().SchoolClass,
									Ou = t.First().Ou,
									Subjects = t.Aggregate(string.Empty, (r, n) => string.Format("{0}, {1}", r, n.Subject).TrimStart(',', ' '))
								}).OrderBy(t => t.Fio).ToList(),
							Total = string.Format("Итого : {0} учеников", g.Select(s => s.Id).Distinct().Count()),
						})
						.OrderBy(t => t.Subject)
						.ToList();


			// The order of this list sets the column order of every Counts list.
			var subjects = students.Select(t => t.Subject).Distinct().ToList();

			// Each school counts distinct students per subject, and a subject absent there gets 0.
			// Every Counts list therefore has one entry per subject, in the same order.
			var ctz = students
					.GroupBy(t => t.Ou)
					.Select(t => new NamedCounts<string, Dictionary<string, int>>(t.Key,
						t.GroupBy(s => s.Subject)
						.ToDictionary(r => r.Key, r => r.Select(o => o.Id).Distinct().Count())))
						.Select(t => new DtoEgeReportOu
						{
							Name = t.Name,
							Counts = subjects.Select(s => t.Counts.ContainsKey(s) ? t.Counts[s] : 0).ToList(),
						})
						.ToList();

			var total = new DtoEgeReportOu
			{
				Name = "Итого",
				Counts = new List<int>(subjects.Count),
			};

			// Column i is summed over the school rows, before the totals row joins them.
			for (int i = 0; i < subjects.Count; i++)
			{
				total.Counts.Add(ctz.Sum(o => o.Counts[i]));
			}

			ctz.Add(total);

			return new DtoEgeReport
			{
				Groups = cty,
				Subjects = subjects,
				Ous = ctz,
				ReportType = ReportType.ReportOtherTest,
			};
		}

		/// <summary>
		/// A null subject gives an empty string.
		/// </summary>
		private static string GetSubjectText(EgeSubject subject)
		{
			if (subject == null)
				return string.Empty;

			return subject.Text;
		}

		/// <summary>
		/// An empty id list returns at once without querying.
		/// </summary>
		private IDictionary<long, string> GetPassportsText(List<long> studentIds)
		{
			if(studentIds.Count == 0)
				return new Dictionary<long, string>();

			var result = new SortedDictionary<long, string>();
			var query = session.CreateQuery(@"select s.Id, sd.Seria, sd.Number from Student s join s.Documents sd
where sd.DocType=:passportType and s.Id in (:studentIds)")
				.SetParameter("passportType", DocumentType.PassportRuf);

			// Ids go 500 per query to keep the IN list bounded. A list of 1200 ids runs three
			// queries: 500, 500 and 200.
			const int portion = 500;
			for (int i = 0; i < studentIds.Count; i += portion)
			{
				query.SetParameterList("studentIds", studentIds.Skip(i).Take(portion).ToList());
				var list = query.List<object[]>();

				foreach (var objects in list)
				{
					// A student with two passport documents keeps the last one read, since the id
					// would repeat.
					result[Convert.ToInt64(objects[0])] = string.Format("{0} {1}", objects[1], objects[2]);
				}
			}

			return result;
		}
	}
}
