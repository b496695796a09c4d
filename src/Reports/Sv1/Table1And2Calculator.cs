/*
 * Accumulates the lines of two tables of the Sv1 report, one educational unit (Ou) at a time.
 * StartNewLine computes a scratch line for a unit: its students and teachers in evening classes on
 * the report date, and two consulting figures read from unit properties for the study year. The
 * caller then copies that scratch line into table lines, either explicitly with AddCurrentToLine
 * or by unit subclass with AdjustTable1Lines69, and can check LineWasAdded afterwards.
 * StartNewLine must run before either of these or CurrentConsultancy, because they read the
 * current unit and its line.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Sv1;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.Sv1
{
    public class Table1And2Calculator
    {
        private readonly DateTime reportDate;
        /// <summary>
        /// Scratch line for the unit last passed to StartNewLine. It is replaced on every call.
        /// </summary>
        private Sv1Table1Line lineForCurrentOu;
        /// <summary>
        /// Reset to false by each StartNewLine and set by AddCurrentToLine, so it reports only on
        /// the current unit.
        /// </summary>
        private bool lineWasAdded;
        private Ou currentOu;
        private readonly long studyYearId;

        /// <summary>
        /// Must contain an entry for every unit passed to StartNewLine. The class counters index it
        /// directly and would throw KeyNotFoundException for a missing unit.
        /// </summary>
        public IDictionary<Ou, IList<SchoolClass>> SchoolClasses { private get; set; }
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IWorkerDao WorkerDao { private get; set; }
        public IOuPropertyDao OuPropertyDao { private get; set; }
        public Sv1Table2Line[] Table2Lines { get; private set; }
        public Sv1Table1Line[] Table1Part1Lines { get; private set; }
        public Sv1Table1Line Line16 { get; private set; }
        public Sv1Table1Line Line17 { get; private set; }

        public static readonly string[] table2Names = new[]
                                                       {
                                                           "Численность обучающихся, занимающихся только\nднем", "вечером", "в две смены"
                                                       };

        public static readonly string[] table1Part1Names = new[]
                                                            {
                                                                "Вечерние(сменные общеобразовательные учреждения - всего (сумма строк 02-05 = сумме строк 06-09)",
                                                                "в том числе: \nс очной формой обучения",
                                                                "с очной и заочной формами обучения", "с заочной формой обучения", "с формой обучения экстернат",
                                                                "(из стр. 01) в том числе:\nвечерние(сменные) общеобразовательные школы",
                                                                "вечерние(сменные) общеобразовательные школы при ИУ",
                                                                "центры образования", "открытые (сменные) общеобразовательные школы",
                                                                "Учреждения, при которых организованы классы (группы) для лиц с отклонениями в развитии (из стр.01), сумма строк 11,12",
                                                                "в том числе (из стр. 10):\nдля неслышащих и слабослышащих","для незрячих и слабовидящих",
                                                                "учреждения для лиц с ограниченными возможностями здоровья", 
                                                                "Итого (сумма строк 01,13)","из них находятся в сельской местности",
                                                                "Дневные общеобразовательные учреждения, при которых созданы классы очно-заочного обучения, учебно-консультационные пункты",
                                                                "из них находятся в сельской местности",
                                                                "ВСЕГО (сумма строк 14,16)"
                                                            };

        public Table1And2Calculator(DateTime date, long studyYearId)
        {
            this.studyYearId = studyYearId;
            reportDate = date;
            Table1Part1Lines = new Sv1Table1Line[15];
            for(int i = 0; i < 15 ; i++)
            {
                Table1Part1Lines[i] = new Sv1Table1Line(i + 1, table1Part1Names[i]);
            }

            Table2Lines = new Sv1Table2Line[table2Names.Length];
            for (int i = 0; i < table2Names.Length; i++)
            {
                Table2Lines[i] = new Sv1Table2Line(i + 1, table2Names[i]);
            }

            Line16 = new Sv1Table1Line(16, table1Part1Names[15]);
            Line16.Caption = "Кроме того";

            Line17 = new Sv1Table1Line(17, table1Part1Names[16]);
        }

        public int CurrentConsultancy
        {
            get { return lineForCurrentOu.Consultancy; }
        }

        /// <summary>
        /// Recomputes the scratch line for ou, including students and teachers.
        /// </summary>
        public void StartNewLine(Ou ou)
        {
            CalculateCurrentLine(ou, true);           
        }

        public void AdjustTable1Lines69()
        {
            if (currentOu.Passport.OuSubclass == OuSubclass.EveningSchool)
            {
                AddCurrentToLine(Table1Part1Lines[5]);
            }
            if (currentOu.Passport.OuSubclass == OuSubclass.EveningSchoolForJail)
            {
                AddCurrentToLine(Table1Part1Lines[6]);
            }
            if (currentOu.Passport.OuSubclass == OuSubclass.OpenSchool)
            {
                AddCurrentToLine(Table1Part1Lines[8]);
            }
            if(currentOu.Passport.OuSubclass == OuSubclass.EducationCenter)
            {
                AddCurrentToLine(Table1Part1Lines[7]);
            }
        }

        
        /// <summary>
        /// Sums the enrolment on the report date over the unit's evening classes only.
        /// </summary>
        private int CalcCountOfEveningStudents(Ou ou)
        {
            int result = 0;
            foreach (SchoolClass schoolClass in SchoolClasses[ou])
            {
                if (schoolClass.IsEveningClass())
                {
                    result += StudentInClassDao.GetCountStudentsInClass(schoolClass.Id, reportDate);
                }
            }
            return result;
        }

        private void CalculateCurrentLine(Ou ouToCalculate, bool calcStudentsAndTeachers)
        {
            currentOu = ouToCalculate;
            lineWasAdded = false;
            // Number -1 keeps this scratch line apart from the numbered report lines. It only
            // collects values to be added elsewhere.
            lineForCurrentOu = new Sv1Table1Line(-1, "XX");
            
            var listOfUnionOu = new List<Ou> { ouToCalculate };

            // The list holds just the unit itself, so OuNumber is always 1 here.
            lineForCurrentOu.OuNumber = listOfUnionOu.Count;
            if (calcStudentsAndTeachers)
            {
                lineForCurrentOu.Students = 0;
                lineForCurrentOu.Teachers = 0;
            }
            lineForCurrentOu.Consultancy = 0;
            lineForCurrentOu.StudentsConsulted = 0;

            
            foreach (Ou ou in listOfUnionOu)
            {
                if (calcStudentsAndTeachers)
                {
                    lineForCurrentOu.Students += CalcCountOfEveningStudents(ou);
                    lineForCurrentOu.Teachers += CalcCountOfEveningTeachers(ou);
                }

                // Both consulting figures come from unit properties for the study year given to
                // the constructor. A missing property adds nothing.
                OuProperty pc = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.StudentsConsultingByRegularSchool, studyYearId);
                if (pc != null)
                {
                    lineForCurrentOu.Consultancy += pc.GetDataAsInt();
                }

                OuProperty pc2 = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.StudentsConsultingBySchoolRegular, studyYearId);
                if (pc2 != null)
                {
                    lineForCurrentOu.StudentsConsulted += pc2.GetDataAsInt();
                }
            }
        }

        /// <summary>
        /// Counts distinct teachers of the unit's evening classes, excluding anyone who has any day
        /// classes on the report date. A teacher found in several evening classes is counted once.
        /// </summary>
        private int CalcCountOfEveningTeachers(Ou ou)
        {
            var teacherIds = new List<long>();
            foreach (SchoolClass schoolClass in SchoolClasses[ou])
            {
                if (schoolClass.IsEveningClass())
                {
                    foreach (long teacherId in WorkerDao.GetTeacherIds(schoolClass.Id, reportDate, ou.Id))
                    {
                        if (!teacherIds.Contains(teacherId) && !WorkerDao.HasAnyDayClasses(teacherId, reportDate))
                        {
                            teacherIds.Add(teacherId);
                        }
                    }
                }
            }
            return teacherIds.Count;
        }

        public bool LineWasAdded
        {
            get { return lineWasAdded; }
        }

        /// <summary>
        /// Sets LineWasAdded and hands the whole scratch line to line.AddLine. The same scratch
        /// line can be added to several table lines for one unit.
        /// </summary>
        public void AddCurrentToLine(Sv1Table1Line line)
        {
            lineWasAdded = true;
            line.AddLine(lineForCurrentOu);
        }

        public Table1TotalLine CreateTotalLine()
        {
            var result = new Table1TotalLine(18, table1Part1Names[17]);
            result.AddLine(Table1Part1Lines[13]);
            result.AddLine(Line16);
            return result;
        }
    }
    
}
