/*
 * Builds the class-master subsidy report at a date as two tables, city and village; an institution
 * goes to the city table when IsCitySchool or IsPGT holds. For each table, FillTableData resets
 * six per-column dictionaries and, for institutions with a filled passport, adds up the students
 * of every class each master leads, routing each class to a column by institution type.
 * DoFillLines then turns each dictionary into counts of masters per student total and lays those
 * counts out as rows. The dictionaries are instance state shared by these methods, so one table is
 * finished before the next is filled.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.ClassRukSubv;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.ClassRukSubv
{
    /// <summary>
    /// Выплаты за классное руководство (субсидии)
    /// </summary>
    public class ClassRukSubvReportGenerator : ReportGenerator, IDateReportGenerator
    {
        public ISchoolClassDao SchoolClassDao { private get; set; }

        /// <summary>
        /// For each column, the total number of students across all classes each worker leads as
        /// class master; written by FillTableData and read by DoFillLines.
        /// </summary>
        private IDictionary<Worker, long> common;
        private IDictionary<Worker, long> evening;
        private IDictionary<Worker, long> internat;
        private IDictionary<Worker, long> special12;
        private IDictionary<Worker, long> special6;
        private IDictionary<Worker, long> correctionCenter;

        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        public DtoReport Generate(IList<Ou> ouList, DateTime date)
        {
            var result = new ClassRukSubvReportData
                             {
                                 CityTable = new List<ClassRukSubvLine>(),
                                 VillageTable = new List<ClassRukSubvLine>(),
                                 Date = date.ToShortDateString() + " г."
                             };
            // An empty list returns both tables empty rather than tables of zero counts.
            if (ouList.Count == 0)
                return result;

            var cityOuList = new List<Ou>();
            var villageOuList = new List<Ou>();
            foreach (var ou in ouList)
            {
                if (ou.IsCitySchool || ou.IsPGT())
                {
                    cityOuList.Add(ou);
                }
                else
                {
                    villageOuList.Add(ou);
                }
            }
            FillTableData(result.CityTable, cityOuList, date, true);
            FillTableData(result.VillageTable, villageOuList, date, false);
            return result;
        }

        private void FillTableData(IList<ClassRukSubvLine> lines, IList<Ou> ouList, DateTime date, bool city)
        {
            // Resetting here keeps the city counts out of the village table, since both tables
            // reuse the same fields.
            common = new Dictionary<Worker, long>();
            evening = new Dictionary<Worker, long>();
            internat = new Dictionary<Worker, long>();
            special12 = new Dictionary<Worker, long>();
            special6 = new Dictionary<Worker, long>();
            correctionCenter = new Dictionary<Worker, long>();
            foreach (var ou in ouList)
            {
                if (!ou.IsPassportFilled())
                    continue;
                var sclassList = SchoolClassDao.GetListByDate(ou.Id, date);
                foreach (var schoolClass in sclassList)
                {
                    if (schoolClass.ClassMaster == null)
                        continue;
                    var hash = GetHashForColumn(schoolClass, date, ou);
                    if (hash == null)
                        break;
                    var count = SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                    // A master leading several classes in the same column has their student counts
                    // summed under one key, e.g. classes of 12 and 10 give 22.
                    if (hash.ContainsKey(schoolClass.ClassMaster))
                    {
                        hash[schoolClass.ClassMaster] = hash[schoolClass.ClassMaster] + count;
                    }
                    else
                    {
                        hash.Add(schoolClass.ClassMaster, count);
                    }
                }
            }
            DoFillLines(lines, city);
        }

        private void DoFillLines(IList<ClassRukSubvLine> lines, bool city)
        {
            // Column scales: common and evening go up to 25 students in the city and 14 in
            // villages, internat up to 20 or 14, and the special and correction columns up to 12
            // or 6.
            int commonMax = city ? 25 : 14;
            int internatMax = city ? 20 : 14;
            var commonConvert = ConvertHash(common, commonMax);
            var eveningConvert = ConvertHash(evening, commonMax);
            var internatConvert = ConvertHash(internat, internatMax);
            var special12Convert = ConvertHash(special12, 12);
            var special6Convert = ConvertHash(special6, 6);
            var correctCenterConvert = ConvertHash(correctionCenter, 12);
            // There are commonMax + 1 lines; shorter columns fill only their first rows and leave
            // their cells unset in later lines.
            for (var row = 0; row <= commonMax; row++)
            {
                var cl = new ClassRukSubvLine();
                lines.Add(cl);
                if (row <= commonMax)
                    cl.CommonOu = GetCell(commonConvert, row, commonMax);
                if (row <= commonMax)
                    cl.EveningOu = GetCell(eveningConvert, row, commonMax);
                if (row <= internatMax)
                    cl.InternatOu = GetCell(internatConvert, row, internatMax);
                if (row <= 12)
                    cl.SpecialOu12 = GetCell(special12Convert, row, 12);
                if (row <= 6)
                    cl.SpecialOu6 = GetCell(special6Convert, row, 6);
                if (row <= 12)
                    cl.CorrectCenter = GetCell(correctCenterConvert, row, 12);
            }
        }

        /// <summary>
        /// Row r shows the masters whose total is max - r. Row 0 is labelled "max и более" and also
        /// covers totals above max, and row max shows the column total. With max 25, row 0 is "25 и
        /// более", row 1 is 24 students, row 24 is 1 and row 25 is "Всего". Rows outside 0..max
        /// throw.
        /// </summary>
        public ClassRukSubvCell GetCell(IDictionary<int, int> hash, int studCount, int max)
        {
            if (studCount < 0 || studCount > max)
                throw new ArgumentOutOfRangeException(string.Format("Отчет по субвенциям за классное руководство: аргумент ожидается в пределах от 0 до {0}, реальное значение {1}", max, studCount));
            var cell = new ClassRukSubvCell();
            if (studCount == max)
            {
                cell.NumberOfStudents = "Всего";
                cell.NumberOfClassMasters = hash[0].ToString();
            } else if (studCount < max)
            {
                cell.NumberOfStudents = (max - studCount).ToString();
                if (studCount == 0)
                {
                    cell.NumberOfStudents = string.Format("{0} и более", cell.NumberOfStudents);
                }
                cell.NumberOfClassMasters = hash[max - studCount].ToString();
            }
            return cell;
        }

        /// <summary>
        /// Maps each key i from 1 to max to the number of workers whose total equals i, with key
        /// max also taking every total above max, and maps key 0 to the sum over all keys. Workers
        /// with a total of 0 fall under no key and so are not in the sum. E.g. max 12 with totals
        /// 5, 5 and 14 gives ret[5] = 2, ret[12] = 1 and ret[0] = 3.
        /// </summary>
        private static IDictionary<int, int> ConvertHash(IDictionary<Worker, long> hash, int max)
        {
            IDictionary<int, int> ret = new Dictionary<int, int>();
            int sum = 0;
            for (var i = max; i > 0; i--)
            {
                var str = 0;
                foreach (var qty in hash.Values)
                {
                    var c = (int)qty;
                    if (c == i || (i == max && c >= max))
                        str++;
                }
                ret.Add(i, str);
                sum = sum + str;
            }
            ret.Add(0, sum);
            return ret;
        }

        /// <summary>
        /// Maps the class to its column's dictionary; Undefined from DetermineColumnType gets null.
        /// </summary>
        private IDictionary<Worker, long> GetHashForColumn(SchoolClass cl, DateTime date, Ou ou)
        {
            ColumnType columnType = DetermineColumnType(cl, date, ou);
            switch (columnType)
            {
                case ColumnType.Common:
                    return common;
                case ColumnType.Evening:
                    return evening;
                case ColumnType.CorrectionCenter:
                    return correctionCenter;
                case ColumnType.Special6:
                    return special6;
                case ColumnType.Special12:
                    return special12;
                case ColumnType.Internat:
                    return internat;
            }
            return null;
        }

        /// <summary>
        /// The column follows the institution's passport class: evening and internat institutions
        /// get their own columns, special institutions go to the correction-center column, and
        /// passport classes not listed give Undefined.
        /// </summary>
        private ColumnType DetermineColumnType(SchoolClass cl, DateTime date, Ou ou)
        {
            var tp = ou.Passport.OuClass;
            switch (tp)
            {
                case OuClass.EVENING:
                    return ColumnType.Evening;
                case OuClass.INTERNAT:
                    return ColumnType.Internat;
                case OuClass.SPECIAL_OU:
                    return ColumnType.CorrectionCenter;
                case OuClass.COMMON:
                    // In common schools a correction-type class goes to Special6 when it has at
                    // most 6 students, otherwise to Special12.
                    if (cl.CorrectionType != null)
                    {
                        var count = SchoolClassDao.GetStudentCount(cl.Id, date);                        
                        return count > 6 ? ColumnType.Special12 : ColumnType.Special6;
                    }
                    return ColumnType.Common;
            }
            return ColumnType.Undefined;
        }
    }
}
