using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports2009.D7;
using DB.Objects;

namespace DB.Reports2009.D7
{
    public partial class D7Report2009Generator
    {
        #region CalcOuAndStudentsByLanguage

        /// <summary>
        /// Расчет ОУ и обучающихся по языкам обучения.
        /// Pupils of each class of the school in the year (counted on the report date) go to the line
        /// of the class's language of instruction, by grade band. The school is counted once on line 1,
        /// once on the line of each of its languages, and once on line 84 (Russian only), 85 (non-Russian
        /// only) or 86 (both), which also gets all its pupils. Classes without pupils on the report date
        /// or without a language are skipped; correctional and not full-time classes are left out with
        /// a warning (IsD7Class).
        /// </summary>
        private void CalcOuAndStudentsByLanguage(Ou ou, StudyYear year, IDictionary<int, DtoD7BasicLine> lines, DtoD7Report report)
        {
            var ouLangs = new List<LanguageType>();
            var ouLine = new DtoD7BasicLine();
            bool hasRussian = false;
            bool hasNonRussian = false;
            foreach (var cl in SchoolClassDao.Get(ou.Id, year.Id))
            {
                if (cl.Language == null)
                    continue;
                long stdCount = GetStudCount(cl, reportDate);
                if (stdCount == 0 || !IsD7Class(cl, report))
                    continue;

                var lang = langTypes[(string)cl.Language];
                // Russian is the language with InnerId 1, as in CalcNonRussianOuAndStudents.
                if (lang.InnerId == 1)
                    hasRussian = true;
                else
                    hasNonRussian = true;

                AddStudents(ouLine, cl.ClassType, stdCount);

                DtoD7BasicLine line;
                // A language with D7 code -1 has no line of its own; its pupils count only on
                // lines 84-86.
                if (!lines.TryGetValue(lang.D7ReportCode, out line))
                    continue;
                if (!ouLangs.Contains(lang)) //уникальность школы
                {
                    ouLangs.Add(lang);
                    line.OuByLangLong++;
                }
                AddStudents(line, cl.ClassType, stdCount);
            }

            lines[1].OuByLangLong++;
            if (!hasRussian && !hasNonRussian)
                return;
            var ouTypeLine = hasRussian ? (hasNonRussian ? lines[86] : lines[84]) : lines[85];
            ouTypeLine.OuByLangLong++;
            ouTypeLine.Class14byLangLong += ouLine.Class14byLangLong;
            ouTypeLine.Class59byLangLong += ouLine.Class59byLangLong;
            ouTypeLine.Class1011byLangLong += ouLine.Class1011byLangLong;
        }

        /// <summary>
        /// Adds the pupils to the grade-band column of the class type. Class types outside the three
        /// bands add nothing.
        /// </summary>
        private static void AddStudents(DtoD7BasicLine line, ClassType classType, long count)
        {
            if (classType.Is14())
                line.Class14byLangLong += count;
            else if (classType.Is59())
                line.Class59byLangLong += count;
            else if (classType.Is1012())
                line.Class1011byLangLong += count;
        }

        #endregion
    }
}
