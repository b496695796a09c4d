using System;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Rik83;
using DB.Objects;

namespace DB.Reports.Rik83
{
	public partial class Rik83ReportGenerator
	{
		/// <summary>
		/// Groups whose teachers go to row 3 (music, fine art, drawing, physical training and
		/// labour training).
		/// </summary>
		private static readonly GroupSubject[] mrtGroups = new[]
			{
				GroupSubject.Искусство_музыка_ИЗО_МХК,
				GroupSubject.Графика,
				GroupSubject.Физическая_культура,
				GroupSubject.Технология_трудовое_обучение_профессиональное_обучение,
				GroupSubject.Прикладной_труд
			};

		/// <summary>
		/// Fills TeacherProfile, ProfileSubject and IsObjTeacher from the worker's lessons in the
		/// year. ProfileSubject is the subject text with the most hours; it stays unset for a
		/// worker with no lessons, whose profile is "Не ведет преподавание". A teacher of ОБЖ only
		/// gets "Только ОБЖ", a teacher whose lessons are all in grades 4 and lower (preparatory
		/// classes included) gets "Учитель начальных классов", a teacher whose profile subject is
		/// in one of the row 3 groups gets that row's profile, and everyone else "Учитель старших
		/// классов".
		/// </summary>
		private void SetTeacherProfile(Rik83Stat stat, StudyYear year, Worker worker)
		{
			// One row per lesson and class type, so a lesson given to several groups of one class
			// counts its hours once.
			var lessons = session.CreateQuery(
				@"select distinct l.Id, l.Subject.Text, l.Subject.GroupSubject,
                l.SubjectHours.HoursFederal, l.SubjectHours.HoursRegional, l.SubjectHours.HoursOu,
                g.SchoolClass.ClassType
                from Lesson l inner join l.Groups g 
                where   l.Teacher = :worker and
                        g.SchoolClass.StudyPlan.StudyYear = :year")
				.SetParameter("worker", worker)
				.SetParameter("year", year)
				.List<object[]>()
				.Select(t => new
					{
						Subject = (string)t[1],
						Group = (GroupSubject)t[2],
						Hours = Convert.ToDouble(t[3]) + Convert.ToDouble(t[4]) + Convert.ToDouble(t[5]),
						ClassType = (ClassType)t[6]
					})
				.ToList();

			stat.IsObjTeacher = lessons.Any(t => t.Group == GroupSubject.Основы_безопасности_жизнедеятельности);
			if (lessons.Count == 0)
			{
				stat.TeacherProfile = "Не ведет преподавание";
				return;
			}

			// Ties go to the subject met first.
			var profile = lessons
				.GroupBy(t => t.Subject)
				.Select(t => new { Subject = t.Key, t.First().Group, Hours = t.Sum(o => o.Hours) })
				.Aggregate((max, cur) => cur.Hours > max.Hours ? cur : max);
			stat.ProfileSubject = profile.Subject;

			if (lessons.All(t => t.Group == GroupSubject.Основы_безопасности_жизнедеятельности))
				stat.TeacherProfile = "Только ОБЖ";
			else if (lessons.All(t => t.ClassType <= ClassType.Four))
				stat.TeacherProfile = "Учитель начальных классов";
			else if (mrtGroups.Contains(profile.Group))
				stat.TeacherProfile = "Учитель музыки, ИЗО, черчения, ФК, трудового обучения";
			else
				stat.TeacherProfile = "Учитель старших классов";
		}
	}
}
