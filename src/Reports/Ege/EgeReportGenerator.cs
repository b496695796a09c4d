/*
 * Builds the EGE registration report for the given schools from test participants whose class
 * enrolment period covers the current date. Generate loads one flat row per participant record,
 * attaches passport text in a second query, and then builds two views from those rows. The first
 * view is student lists, either split by subject or as one list, with each student's subjects
 * merged into one string. The second is a school-by-subject table of distinct student counts,
 * followed by a totals row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Ege;
using DB.Objects;

namespace DB.Reports.Ege
{
    public class EgeReportGenerator:ReportGenerator
    {
        /// <summary>
        /// Always throws, so this report can only be produced through Generate, which also takes
        /// the bySubjects flag.
        /// </summary>
        protected override Contracts.DTO.Reports.DtoReport DoGenerate(System.Collections.Generic.IList<Objects.Ou> notVerifiedOuList, Objects.StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        public DtoEgeReport Generate(IList<Ou> ouList, bool bySubjects)
        {
            // Each row is one participant record, so a student with several subjects yields
            // several rows. Rows are sorted by student id. A null birth date becomes an empty
            // string, and class type 11 with letter "А" gives "11А".
            var titleTestList =
                session.CreateQuery(
                    @"select tp.StudentInClass.Student.Id, tp.StudentInClass.Student.Person.Fio, tp.StudentInClass.Student.Person.BirthDate,
tp.StudentInClass.SchoolClass.ClassType, tp.StudentInClass.SchoolClass.Letter, tp.Subject, tp.StudentInClass.SchoolClass.StudyPlan.Ou.OuShortName
from TestParticipant tp
where tp.Test.Code='EGE'
and :now between tp.StudentInClass.Period.BeginDate and tp.StudentInClass.Period.EndDate
and tp.StudentInClass.SchoolClass.StudyPlan.Ou.Id in (:ous)
")
                    .SetParameter("now", ContextService.Now)
                    .SetParameterList("ous", ouList.Select(t => t.Id).ToList())
                    .List<object[]>()
                    .Select(t => new TempEgeStudent
                        {
                            Id = (long) t[0],
                            Fio = ((Contracts.DTO.Components.Fio) t[1]).LongFio,
                            BirthDate = ((DateTime?) t[2]) == null ? String.Empty : ((DateTime?) t[2]).Value.ToShortDateString(),
                            SchoolClass = String.Format("{0}{1}", (Byte) t[3], t[4]),
                            Subject = GetSubjectText((EgeSubject) t[5]), 
                            Ou = (String) t[6]
                        }).OrderBy(t=>t.Id)
                    .ToList();

            // Distinct ids mean each student is looked up only once in the passport query.
            var passports = GetPassportsText(titleTestList.Select(t => t.Id).Distinct().ToList());

            foreach (var tts in titleTestList)
            {
                // Students with no passport document get the "not filled in" placeholder text.
                var pss = passports.ContainsKey(tts.Id) ? passports[tts.Id] : "данные не заполнены";
                tts.Passport = pss;
            }

            // With bySubjects, there is one group per subject text, sorted by it. Otherwise there
            // is a single group with an empty Subject. Inside a group, rows are merged per student
            // id, and Subjects is joined by Aggregate. Starting from an empty seed, the first step
            // gives ", Math", which TrimStart cuts to "Math". The next step gives "Math, Physics".
            var groups =
            (bySubjects
                ? titleTestList.GroupBy(t => t.Subject).Select(t => t.Select(s => s))
                : new List<IEnumerable<TempEgeStudent>> {titleTestList})
                .Select(g => new DtoEgeReportGroup
                    {
                        Subject = bySubjects ? g.First().Subject : String.Empty,
                        Students = g
                            .GroupBy(t => t.Id)
                            .Select(t =>
                                    new DtoEgeReportStudent()
                                        {
                                            Fio = t.First().Fio,
                                            BirthDate = t.First().BirthDate,
                                            Passport = t.First().Passport,
                                            SchoolClass = t.First().SchoolClass,
                                            Ou = t.First().Ou,
                                            Subjects = t.Aggregate(String.Empty, (r, n) => String.Format("{0}, {1}", r, n.Subject).TrimStart (new[] {',', ' '}))
                                        })
                            .OrderBy(t => t.Fio)
                            .ToList(),
                            Total = String.Format("Итого : {0} учеников", g.Select(s=>s.Id).Distinct().Count())
                    })
                .OrderBy(t => t.Subject)
                .ToList();

            // Subject order here follows first appearance in the id-sorted rows. Each school's
            // Counts list uses this same column order.
            var subjects =
                titleTestList
                .Select(t => t.Subject)
                .Distinct().ToList();

            // Per school, the code counts distinct students per subject. It then projects those
            // counts onto the shared subjects list, using 0 for absent subjects, so every Counts
            // entry lines up by index with subjects.
            var ous =titleTestList.GroupBy(t => t.Ou)
                .Select(t =>
                        new
                            {
                                Name = t.Key,
                                Counts = t.GroupBy(s => s.Subject).ToDictionary(
                                    r => r.Key,
                                    r=>r.Select(o=>o.Id).Distinct().Count())
                            })
                .Select(t => new DtoEgeReportOu
                    {
                        Name = t.Name,
                        Counts = subjects.Select(s => t.Counts.ContainsKey(s) ? t.Counts[s] : 0).ToList()
                    })
                .ToList();

            // добавляем итоги
            var total = new DtoEgeReportOu
                {
                    Name = "Итого",
                    Counts = new List<int>(subjects.Count)
                };
            // Column sums index into each school's Counts, which works because every list has
            // exactly subjects.Count entries. With no rows, the totals row is still added, with
            // empty counts.
            for (var i = 0; i < subjects.Count; i++)
            {
                total.Counts.Add(ous.Sum(o => o.Counts[i]));
            }
            ous.Add(total);
            // конец добавления итогов


            var report = new DtoEgeReport
                {
                    Groups = groups,
                    Subjects = subjects,
                    Ous = ous,
                    ReportType = ReportType.EgeClassRegistrationList
                };
            return report;
        }

        private static String GetSubjectText(EgeSubject subject)
        {
            // Records with no subject map to an empty string and so fall into a single shared
            // subject group.
            if (subject == null) return String.Empty;
            return subject.Text;
        }


        /// <summary>
        /// Returns an empty dictionary without running the query when there are no ids. If a
        /// student has several passport documents, only the first returned one is kept, formatted
        /// as "seria number".
        /// </summary>
        private IDictionary<Int64, String> GetPassportsText(List<Int64> studentIds)
        {
            if (studentIds.Count == 0) return new Dictionary<long, string>();
            return session.CreateQuery("select s.Id, sd.Seria, sd.Number from Student s join s.Documents sd where sd.DocType=:passportType and s.Id in (:studentIds)")
                .SetParameterList("studentIds", studentIds)
                .SetParameter("passportType", DocumentType.Passport)
                .List<object[]>()
                .GroupBy(t => Int64.Parse(t[0].ToString()))
                .ToDictionary(g => g.Key, g => String.Format("{0} {1}", g.First()[1], g.First()[2]));
        }

    }

    /// <summary>
    /// Holds one participant record from the query in Generate; Passport is filled in afterwards
    /// from the separate passport lookup.
    /// </summary>
    class TempEgeStudent
    {
        public Int64 Id { get; set; } 

        public String Fio { get; set; } 

        public String BirthDate { get; set; }

        public String Passport { get; set; }

        public String SchoolClass { get; set; }

        public String Subject { get; set; }
        public string Ou { get; set; }
    }
    
}
