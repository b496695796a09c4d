/*
 * Builds the data for one institution's OSH1 report for a study year, as of a report date.
 * DoGenerate loads the property-type dictionary into properties, then Calculate stores the
 * institution, dates, years, study plan and full-time classes in fields and runs a fixed series of
 * Fill methods, each writing one or more tables into the shared data object. Most counts are HQL
 * queries through the inherited session that match StudentInClass or StudentInClassGroup rows
 * whose period covers the report date. Other figures are stored OuProperty values read through
 * OuPropertyDao. The Fill methods read these fields instead of taking arguments, so Calculate must
 * set them all before the first Fill runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009;
using Contracts.DTO.Reports2009.Osh1;
using Contracts.DTO.Reports2009.OSH1;
using Contracts.Exceptions;
using Contracts.Services;
using DB.Dao.Linq;
using DB.Dao.Objects;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using NHibernate.Linq;
using Func1 = System.Func<Contracts.DTO.Dictionaries.OuPropertyType[], string, Contracts.DTO.Reports2009.OSH1.Osh1_2009_DtoOuProperty2>;
using Func2 = System.Func<Contracts.DTO.Dictionaries.OuPropertyType, Contracts.DTO.Dictionaries.OuPropertyType, string, Contracts.DTO.Reports2009.OSH1.Osh1_2009_DtoOuProperty2>;
using Func3 = System.Func<Contracts.DTO.Dictionaries.OuPropertyType, string, Contracts.DTO.Reports2009.OSH1.Osh1_2009_DtoOuProperty2>;
using Func4 = System.Func<Contracts.DTO.Dictionaries.OuPropertyType, string, string, int, Contracts.DTO.Reports2009.OSH1.Osh1_2009_DtoOuProperty2>;

namespace DB.Reports2009.OSH1 {
  /// <summary>
  /// Each Calculate call overwrites the per-run fields below, so two generations on one instance at
  /// the same time would read each other's state. The injected services are set from outside
  /// through public setters and are read only inside the class.
  /// </summary>
  public class OSH1Report2009Generator : Report2009Generator {
    /// <summary>
    /// Study year whose YearNumber is one less than thisYear. It is null when no such year exists,
    /// and FillT15 checks for that.
    /// </summary>
    private StudyYear lastYear;
    private StudyYear thisYear;
    /// <summary>
    /// Only the full-time classes of studyPlan. FillT3, FillT4 and FillT7 iterate this list instead
    /// of querying again.
    /// </summary>
    private IList<SchoolClass> allClasses;
    /// <summary>
    /// Result object that every Fill method writes into. It is created anew at the start of each
    /// Calculate.
    /// </summary>
    private DtoOSH1ReportSerializableData data;
    private Ou ou;
    private DtoStudyPlan studyPlan;
    /// <summary>
    /// Comma-joined job ids built in Calculate. IncreaseWorkers splits and parses them back into
    /// longs for an IN query.
    /// </summary>
    private string doctJob;
    private string nurseJob;
    /// <summary>
    /// Report date behind the ondate property. Every "active on date" query in this class compares
    /// against it.
    /// </summary>
    private DateTime reportDate;
    /// <summary>
    /// Property-type metadata (text, folder, data type) keyed by OuPropertyType. DoGenerate loads
    /// it before Calculate, because ToDto, FillT6, MakeT14Chars and the T13 helpers index into it.
    /// </summary>
    private EnumDict<OuPropertyType, OuPropertyTypeEx> properties;
    public IReportService ReportService { private get; set; }
    public IStudyPlanService StudyPlanService { private get; set; }
    public IDictionaryService DictionaryService { private get; set; }
    public IOuPropertyDao OuPropertyDao { private get; set; }
    public ISchoolClassDao SchoolClassDao { private get; set; }
    public IClassComplectDao ClassComplectDao { private get; set; }

    /// <summary>
    /// Sets up the per-run state and then fills the tables in a fixed order. FillCharacteristics
    /// runs first because it only needs ou, thisYear and properties. The table fillers read
    /// thisYear, lastYear, studyPlan, allClasses and reportDate.
    /// </summary>
    private DtoOSH1ReportSerializableData Calculate(Ou o, StudyYear year, DateTime date) {
      data = new DtoOSH1ReportSerializableData();
      // Turns the doctor job ids into a string such as "3,7". IncreaseWorkers later parses that
      // string back into a list for the staff counts in FillT6.
      doctJob = String.Join(",", Job.InnerIdValue.Doctors.Select(t => t.ToString()).ToArray());
      nurseJob = String.Join(",", Job.InnerIdValue.Nurses.Select(t => t.ToString()).ToArray());
      // A null year stops the report with a KiasuoException whose message names the institution's
      // short name. No table is filled in that case.
      if (year == null) {
        var message = String.Format("Не найден учебный год для {0}", o.OuShortName);
        throw new KiasuoException(message);
      }
      ou = o;
      reportDate = date;
      thisYear = year;
      // May yield null. data.LastYear then becomes null, FillT2 passes that null on to the Sv1
      // generator, and FillT15 emits rows with text only.
      lastYear = FindPreviousYear(year);
      studyPlan = StudyPlanService.Get(ou.Id, thisYear.Id);
      // The whole class list of the plan is loaded, and only full-time classes are kept in memory.
      allClasses = SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id).Where(t => t.EducationFormType == EducationFormType.FullTime).ToList();
      FillCharacteristics();
      data.ThisYear = year.ToDto();
      data.LastYear = lastYear == null ? null : lastYear.ToDto();
      data.OuId = o.Id;
      data.ReportDate = reportDate.ToShortDateString();
      // FillT1 returns its list. Most other fillers assign their own data fields.
      data.T1Data = FillT1();
      data.T2Data = new List<DtoOSH1T2Info>();
      data.T2DataPart2 = new List<DtoOSH1T2Info>();
      FillT2();
      FillT3();
      FillT4();
      FillT5();
      FillT6();
      FillT7();
      // FillT15 is public and returns its rows. Calculate is what stores them in the report.
      data.T15Data = FillT15();
      FillT16();
      FillT17();
      FillT18();
      data.Parameters = FillParams(o);
      return data;
    }

    /// <summary>
    /// Builds table 1, the student counts by language, as three groups of rows. First come up to
    /// two languages of instruction, taken from classes whose Language matches. Next come languages
    /// studied as a subject (normal lessons). Last come the same subjects studied in non-normal
    /// lessons, appended at the end. Row numbers continue across the groups through zeroIndex.
    /// </summary>
    private IList<DtoOSH1T1Info> FillT1() {
      var t1List = new List<DtoOSH1T1Info>();
      var t1ListUnderLines = new List<DtoOSH1T1Info>();
      var uniqLangs = new List<String>();
      var rfLangs = GetRFLangs();
      // zeroIndex is the next row number. lineIdx counts the instruction-language rows already
      // emitted.
      int zeroIndex = 1;
      int lineIdx = 0;
      foreach (LanguageType studyLang in rfLangs) {
        var studlangClasses = GetClassesByStudyLang(studyLang);
        // Only the first two languages, in GetRFLangs order, that have at least one matching class
        // get a row. Later languages are skipped even if they have classes.
        if (studlangClasses.Any() && lineIdx < 2) {
          lineIdx++;
          var langInfo = new DtoOSH1T1Info { T1_1 = "Язык обучения: " + studyLang.Text };
          // The full language text is stored in upper case. A later subject is skipped only when
          // the first word of its text, upper-cased, equals one of these entries.
          uniqLangs.Add(studyLang.Text.ToUpper());
          // Gives "01" and "02" for the two possible instruction-language rows.
          langInfo.T1_2 = "0" + zeroIndex;
          zeroIndex++;
          foreach (SchoolClass schoolClass in studlangClasses) {
            // The class size is the number of StudentInClass rows active on the report date, not
            // the size of any group.
            int grSize = GetStudCount(schoolClass, ondate);
            // Picks the column by class type. Columns 3 to 7 cover the named single grades, 8
            // collects grades 5 to 9, and 9 collects grades 10 to 12. Every case also adds to the
            // row total T1_10. Any other class type aborts the report.
            switch (schoolClass.ClassType) {
              case ClassType.StarshiyGruppyDetskogoSada:
                langInfo.T1_3 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.FirstClass:
                langInfo.T1_4 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.SecondClass:
                langInfo.T1_5 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.ThirdClass:
                langInfo.T1_6 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.FourthClass:
                langInfo.T1_7 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.FifthClass:
              case ClassType.SixthClass:
              case ClassType.SeventhClass:
              case ClassType.EighthClass:
              case ClassType.NinthClass:
                langInfo.T1_8 += grSize;
                langInfo.T1_10 += grSize;
                break;
              case ClassType.TenthClass:
              case ClassType.EleventhClass:
              case ClassType.TwelveClass:
                langInfo.T1_9 += grSize;
                langInfo.T1_10 += grSize;
                break;
              default:
                var message = String.Format("Номер класса меньше 0 или больше 12 {0}", schoolClass.ClassType);
                throw new KiasuoException(message);
            }
          }
          t1List.Add(langInfo);
        }
      }

      // Second group: subjects in the languages-of-the-Russian-Federation subject group. This list
      // is not filtered by institution, so each subject is checked for lessons in this institution
      // below.
      IList<Subject> langSubjList = GetSubjRFLangs();
      foreach (Subject subjLang in langSubjList) {
        IList<LessonsInGroup> lgList = GetGroupsBySubjectLang(subjLang.Id);
        // Example: a subject text of "X язык" gives the key "X". It is skipped when a language of
        // instruction named exactly "X" already has a row.
        var key = subjLang.Text.ToUpper().Split(' ')[0];
        if (lgList.Any() && !uniqLangs.Contains(key)) {
          // zeroIndex advances for every subject that passes the filter, even when its row is
          // later dropped for having no students. Later row numbers then skip that value.
          var langInfo = new DtoOSH1T1Info {
            T1_1 = "Язык, изучаемый как самостоятельный предмет: " + subjLang.Text,
            T1_2 = "0" + zeroIndex
          };
          zeroIndex++;
          // The "0" number here is temporary. The loop after this pass renumbers these rows once
          // all main rows are placed.
          var underLinedLan = new DtoOSH1T1Info { T1_1 = "Язык, изучаемый факультативно или в кружках: " + subjLang.Text, T1_2 = "0" };
          foreach (var lg in lgList) {
            // Lessons of type Normal count toward the "studied as a subject" row. Every other
            // lesson type counts toward the elective or club row.
            if (lg.Lesson.LessonType == LessonType.Normal) {
              GetOsh1T1InfoByLessonType(langInfo, lg);
            } else {
              GetOsh1T1InfoByLessonType(underLinedLan, lg);
            }
          }
          // Rows whose total stays zero are not emitted. An elective row can appear without its
          // main row and the other way round.
          if (langInfo.T1_10 > 0) {
            t1List.Add(langInfo);
          }
          if (underLinedLan.T1_10 > 0) {
            t1ListUnderLines.Add(underLinedLan);
          }
        }
      }
      // The elective or club rows go after all main rows. Example: with two instruction rows and
      // one subject row, zeroIndex is 4, so the first elective row is numbered "04".
      foreach (var underline in t1ListUnderLines) {
        // Two-digit numbering: 4 gives "04" and 10 gives "10".
        underline.T1_2 = zeroIndex > 9 ? zeroIndex.ToString() : "0" + zeroIndex;
        t1List.Add(underline);
        zeroIndex++;
      }

      return t1List;
    }

    /// <summary>
    /// Same column mapping as the class switch in FillT1, but the count is the group's membership
    /// on the report date. One lesson group therefore adds only the students actually in that
    /// group.
    /// </summary>
    private void GetOsh1T1InfoByLessonType(DtoOSH1T1Info osh1T1Info, LessonsInGroup lg) {
      int grSize = GetCountStudentsOnDate(lg.Group, ondate);
      // Any class type outside the listed cases throws KiasuoException, which ends the whole
      // report.
      switch (lg.Group.SchoolClass.ClassType) {
        case ClassType.StarshiyGruppyDetskogoSada:
          osh1T1Info.T1_3 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.FirstClass:
          osh1T1Info.T1_4 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.SecondClass:
          osh1T1Info.T1_5 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.ThirdClass:
          osh1T1Info.T1_6 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.FourthClass:
          osh1T1Info.T1_7 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.FifthClass:
        case ClassType.SixthClass:
        case ClassType.SeventhClass:
        case ClassType.EighthClass:
        case ClassType.NinthClass:
          osh1T1Info.T1_8 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        case ClassType.TenthClass:
        case ClassType.EleventhClass:
        case ClassType.TwelveClass:
          osh1T1Info.T1_9 += grSize;
          osh1T1Info.T1_10 += grSize;
          break;
        default:
          var message = String.Format("Номер класса меньше 0 или больше 12 {0}", lg.Group.SchoolClass.ClassType);
          throw new KiasuoException(message);
      }
    }

    /// <summary>
    /// Counts StudentInClassGroup rows of the group whose StudentInClass period contains the date.
    /// HQL between includes both ends, so a period ending on the report date still counts.
    /// </summary>
    private int GetCountStudentsOnDate(StudentGroup lg, DateTime date) {
      return Convert.ToInt32(session.CreateQuery("select count(sig.Id) from StudentInClassGroup sig where sig.Group=:grp and\r\n:date between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                               .SetParameter("grp", lg)
                               .SetParameter("date", date)
                               .UniqueResult());
    }

    /// <summary>
    /// Same filter as GetCountStudentsOnDate, but it returns the students themselves. A student
    /// with two matching rows appears twice, so callers de-duplicate before counting.
    /// </summary>
    private IList<Student> GetAllStudentsOnDate(StudentGroup lg, DateTime date) {
      return session.CreateQuery("select sig.StudentInClass.Student from StudentInClassGroup sig where sig.Group=:grp and\r\n:date between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                         .SetParameter("grp", lg)
                         .SetParameter("date", date)
                         .List<Student>();
    }

    /// <summary>
    /// Fills table 2 from figures that Sv1ReportGenerator computes for last year and this one
    /// institution. Part 1 is one row per class type plus two extra rows. Part 2 is the fixed rows
    /// 16 to 26.
    /// </summary>
    private void FillT2() {
      DtoOsh1Table2Sv1Table4Data t2 = ReportService.GetReportGenerator<Sv1.Sv1ReportGenerator>(ReportType.PositionInfoReport).GetOsh1Table2Data(data.LastYear, new List<Ou> { ou });
      data.T2Data = new List<DtoOSH1T2Info>();
      data.T2DataPart2 = new List<DtoOSH1T2Info>();
      int lnum = 1;
      // The loop steps through every integer value of ClassType between the two bounds, and
      // t2.Data is indexed by that value. lnum counts loop steps, plus one for each extra row
      // inserted, so everything after an extra row moves down by one number.
      for (var type = ClassType.StarshiyGruppyDetskogoSada; type <= ClassType.TwelveClass; type++, lnum++) {
        // The row whose running number is 4 gets the "(переведенные в 5 класс)" suffix added to
        // its class text.
        data.T2Data.Add(new DtoOSH1T2Info { Osh1T2Data = t2.Data[(int)type], Osh1T2Lnum = lnum.ToString("00"), Osh1T2Name = lnum == 4 ? type.GetClassText() + "(переведенные в 5 класс)" : type.GetClassText() });
        switch (type) {
          case ClassType.ThirdClass:
            // The extra row after the third class reads slot 13 of t2.Data and carries the fixed
            // number "05". The lnum++ below keeps the following rows from reusing that number.
            data.T2Data.Add(new DtoOSH1T2Info { Osh1T2Name = type.GetClassText() + "(переведенные в 4 класс)", Osh1T2Data = t2.Data[13], Osh1T2Lnum = "05" });
            lnum++;
            break;
          case ClassType.EleventhClass:
            // The extra row after the eleventh class reads slot 14 and carries the fixed number
            // "14".
            data.T2Data.Add(new DtoOSH1T2Info { Osh1T2Name = type.GetClassText() + "(переведенные в 12 класс)", Osh1T2Data = t2.Data[14], Osh1T2Lnum = "14" });
            lnum++;
            break;
        }
      }
      // Part 2 starts at row 16 and reads slot 16 of t2.Data. The remaining rows come from named
      // fields of the same Sv1 result.
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся, продолжающих обучение в педагогических классах", Osh1T2Data = t2.Data[16], Osh1T2Lnum = "16" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся выпускного класса, не получивших аттестат о среднем (полном) общем образовании", Osh1T2Data = t2.NoAttestat, Osh1T2Lnum = "17" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся, выдержавших экзамены экстерном за курс основной школы и получивших аттестат об общем образовании", Osh1T2Data = t2.ExternBasicAttestat, Osh1T2Lnum = "18" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся, выдержавших экзамены экстерном за курс средней (полной) школы и получивших аттестат о среднем(полном) общем образовании", Osh1T2Data = t2.ExternFullAttestat, Osh1T2Lnum = "19" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся, получивших образование в форме экстерната по всем классам (кроме 9, 11 и 12)", Osh1T2Data = t2.ExternTotal, Osh1T2Lnum = "20" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность выпускников, допущенных к выпускным экзаменам в 11 (12) классах", Osh1T2Data = t2.VypuskExam, Osh1T2Lnum = "21" });
      data.T2DataPart2.Add(new DtoOSH1T2Info() { Osh1T2Name = "из них (из стр.21) участвовавшие в едином государственном экзамене (ЕГЭ)", Osh1T2Data = t2.EgeTotal, Osh1T2Lnum = "22" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "из них (из стр.22):численность выпускников, участвовавших в ЕГЭ по русскому языку", Osh1T2Data = t2.EgeRussian, Osh1T2Lnum = "23" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "из них (из стр.23) сдавшие ЕГЭ", Osh1T2Data = t2.EgeRussianPassed, Osh1T2Lnum = "24" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "численность выпускников, участвовавших в ЕГЭ по математике", Osh1T2Data = t2.EgeMath, Osh1T2Lnum = "25" });
      data.T2DataPart2.Add(new DtoOSH1T2Info { Osh1T2Name = "из них (из стр.25) сдавшие ЕГЭ", Osh1T2Data = t2.EgeMathPassed, Osh1T2Lnum = "26" });
    }

    /// <summary>
    /// Fills table 3 with class counts in three grade bands, a total, and the number of classes
    /// with fewer than 15 students. A class-complect counts once as a unit. Classes outside any
    /// complect count on their own. Classes or complects with any correction type are left out of
    /// all rows.
    /// </summary>
    private void FillT3() {
      var classesCount = allClasses;
      // Complects of this study plan, fetched with FirstClass and TwelveClass as arguments.
      var cComplects = ClassComplectDao.Get(studyPlan.Id, ClassType.FirstClass, ClassType.TwelveClass);
      int framesCount = 0;
      int ovzFramesCount = 0;
      int preparedFramesCount = 0;
      int total = 0;
      int yielding = 0;
      var addedClasses = new List<SchoolClass>();
      foreach (var cc in cComplects) {
        int studCount = 0;
        bool isCorrection = false;
        foreach (var sc in cc.Classes) {
          // Member classes are recorded here so the second loop does not count them again on their
          // own.
          addedClasses.Add(sc);
          studCount += GetStudCount(sc, ondate);
          // One correction class is enough to exclude the whole complect from every counter below.
          if (sc.CorrectionType != null) {
            isCorrection = true;
          }
        }

        // A complect is assigned to a band by its own ClassType, not by its member classes.
        if (cc.ClassType <= ClassType.FourthClass && !isCorrection) {
          framesCount++;
        }
        if (cc.ClassType >= ClassType.FifthClass && cc.ClassType <= ClassType.NinthClass && !isCorrection) {
          ovzFramesCount++;
        }
        if (cc.ClassType >= ClassType.TenthClass && cc.ClassType <= ClassType.TwelveClass && !isCorrection) {
          preparedFramesCount++;
        }
        // The under-15 test uses the complect's combined size. Example: member classes of 6 and 7
        // students give 13, so the complect counts as small even though neither class alone
        // decides it.
        if (studCount < 15 && !isCorrection) {
          yielding++;
        }
      }

      // Second pass: each full-time class that is not a member of a complect is counted on its
      // own.
      foreach (SchoolClass sc in classesCount) {
        if (!addedClasses.Contains(sc)) {
          if (sc.CorrectionType == null && sc.EducationFormType == EducationFormType.FullTime) {
            if (sc.ClassType <= ClassType.FourthClass) {
              framesCount++;
            }
            if (sc.ClassType >= ClassType.FifthClass && sc.ClassType <= ClassType.NinthClass) {
              ovzFramesCount++;
            }
            // This branch has no upper bound, unlike the complect branch, which stops at
            // TwelveClass.
            if (sc.ClassType >= ClassType.TenthClass) {
              preparedFramesCount++;
            }
            if (GetStudCount(sc, ondate) < 15) {
              yielding++;
            }
          }
        }
      }

      // Row 04 is the sum of the three band rows. The small-class count in row 05 draws on the
      // same set of units.
      total = framesCount + ovzFramesCount + preparedFramesCount;

      data.T3Data = new List<DtoOSH1T2Info>() {
          new DtoOSH1T2Info {Osh1T2Name = "Количество 1-3 (4) и подготовительных классов и классов-комплектов (включая 1 классы, организованные в дошкольном учреждении)", Osh1T2Data = framesCount, Osh1T2Lnum = "01"},
          new DtoOSH1T2Info {Osh1T2Name = "Количество 5-9 классов и классов-комплектов", Osh1T2Data = ovzFramesCount, Osh1T2Lnum = "02"},
          new DtoOSH1T2Info {Osh1T2Name = "Количество 10-12 классов и классов-комплектов", Osh1T2Data = preparedFramesCount, Osh1T2Lnum = "03"},
          new DtoOSH1T2Info {Osh1T2Name = "Количество 1-11 (12) классов и классов-комплектов (сумма строк 01-03)", Osh1T2Data = total, Osh1T2Lnum = "04"},
          new DtoOSH1T2Info {Osh1T2Name = "Из них (из стр.04) количество 1-11 (12) классов и классов-комплектов с численностью обучающихся менее 15 человек", Osh1T2Data = yielding, Osh1T2Lnum = "05"}
        };
    }

    /// <summary>
    /// Counts the class's StudentInClass rows whose period contains the date, with both ends
    /// inclusive. FillT1, FillT3 and FillT7 use it as the class size.
    /// </summary>
    private int GetStudCount(SchoolClass sc, DateTime date) {
      return Convert.ToInt32(session.CreateQuery("select count(*)\r\nfrom StudentInClass sic \r\nwhere sic.SchoolClass=:sc and\r\n:now between sic.Period.BeginDate and sic.Period.EndDate")
                          .SetParameter("sc", sc)
                          .SetParameter("now", date)
                          .UniqueResult());
    }

                               
    /// <summary>
    /// Builds table 4 with one row per class type, each holding class counts, student counts,
    /// compensatory figures, repeaters, girls and three kinds of correction class. It also builds
    /// part 2, rows 19 to 28, from separate counts. The per-type arrays have 18 slots indexed by
    /// the ClassType value. Slot 17 accumulates the totals, and slots 13 to 15 feed the three
    /// "ten-year program" rows.
    /// </summary>
    private void FillT4() {
      var table4 = new List<DtoOSH1T4Info>();
      var table5 = new List<DtoOSH1T2Info>();
      DtoOSH1T4Info newRow;
      DtoStudyPlan sp = StudyPlanService.Get(ou.Id, thisYear.Id);

      // Orphans are counted only for boarding or cadet schools that are not correction schools.
      // Every other institution reports 0.
      int sirotWithoutEveningEduForm = ou.IsInternatSchool || ou.IsCadetSchool ? ou.IsCorrectionSchool ? 0 : GetCountOfStudentsSirotWithoutEveningEduForm(sp) : 0;
      // Despite the variable name, this counts StudentInClass rows with StudyType.Individual on
      // the report date.
      int countOfStudentsWithNormalDevelopment = GetCountOfStudentsByStudyType(sp, ondate, StudyType.Individual);
      int innvalidHomeLearning = GetCountOfStudentsIndividualStudyInvalid(sp, ondate);
      int innvalid = GetCountOfStudentsInvalid(sp, ondate);
      // Same query with StudyType.Family, for the family-education row 26.
      int semeyNaOdom = GetCountOfStudentsByStudyType(sp, ondate, StudyType.Family);
      int regularClassome = 0;
      int beginners = 0;
      int beginnersGirls = 0;
      int inDevClass = 0;
      int inDevSchool = 0;

      var total = new int[18];
      var numbers = new int[18];
      var kompensact = new int[18];
      var povt = new int[18];
      var girlsNumbers = new int[18];
      var mentallyRetardedClasses = new int[18];
      var mentallyRetardedClassesStudentNumber = new int[18];
      var psyhoUnderdevelopedClasses = new int[18];
      var psyhoUnderdevelopedClassesStudentNumber = new int[18];
      var physiologicalUnderdevelopedClasses = new int[18];
      var physiologicalUnderdevelopedClassesStudentNumber = new int[18];

      IList<OuProperty> propList = GetOsh1CharsInFolderByInnerId(ou, OuPropertyFolder.Osh1_2009_T4);
      // Maps each stored T4 property to its type. Dictionary.Add throws if the folder yields two
      // properties of the same type.
      var dict = new Dictionary<OuPropertyType, OuProperty>();


      foreach (OuProperty p in propList) {
        dict.Add(p.OuPropertyType, p);
      }
      // The compensatory column comes from stored properties, not from class data. Each call fills
      // one slot from 0 to 12 and adds it to slot 17, and slots 13 to 16 keep 0.
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_A, 0);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_B, 1);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_C, 2);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_D, 3);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_E, 4);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_F, 5);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_G, 6);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_H, 7);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_I, 8);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_J, 9);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_K, 10);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_L, 11);
      AddPrihodData(kompensact, dict, OuPropertyType.OSH1_T_2009_2_M, 12);

      // Each class goes into exactly one category, checked in this order: psychological, then
      // physical, then mental retardation, else regular. A correction type that matches none of
      // the three predicates is counted as a regular class.
      foreach (SchoolClass sc in allClasses) {
        IList<Student> classStudents = GetStudents(sc, ondate);
        if (sc.CorrectionType != null && sc.CorrectionType.Value.IsPshycoRetarded()) {
          // The class count and the student count are each added both to the class-type slot and
          // to total slot 17.
          psyhoUnderdevelopedClasses[(int)sc.ClassType]++;
          psyhoUnderdevelopedClasses[17]++;
          psyhoUnderdevelopedClassesStudentNumber[(int)sc.ClassType] += classStudents.Count;
          psyhoUnderdevelopedClassesStudentNumber[17] += classStudents.Count;
        }
        else if (sc.CorrectionType != null && sc.CorrectionType.Value.IsPhysicallyRetarded()) {
          physiologicalUnderdevelopedClasses[(int)sc.ClassType]++;
          physiologicalUnderdevelopedClasses[17]++;
          physiologicalUnderdevelopedClassesStudentNumber[(int)sc.ClassType] += classStudents.Count;
          physiologicalUnderdevelopedClassesStudentNumber[17] += classStudents.Count;
        }
        else {
          if (sc.CorrectionType != null && sc.CorrectionType.Value.IsMentallyRetarded()) {
            mentallyRetardedClasses[(int)sc.ClassType]++;
            mentallyRetardedClasses[17]++;
            mentallyRetardedClassesStudentNumber[(int)sc.ClassType] += classStudents.Count;
            mentallyRetardedClassesStudentNumber[17] += classStudents.Count;
          } else {
            total[(int) sc.ClassType]++;
            total[17]++;
            int studSize = classStudents.Count;
            numbers[(int) sc.ClassType] += studSize;
            numbers[17] += studSize;
            // Girls are counted only in regular classes. Female students in correction classes do
            // not appear in this column.
            studSize = classStudents.Count(t => t.Person.Sex == Sex.Female);
            girlsNumbers[(int) sc.ClassType] += studSize;
            girlsNumbers[17] += studSize;
          }
        }
        // Compensatory classes add their students to row 23 whatever category the class fell into
        // above.
        if (sc.Compensatory) {
          regularClassome += classStudents.Count;
        }
        foreach (Student s in classStudents) {
          // Repeaters are counted only in classes without a correction type. Each one adds to its
          // class-type slot and to slot 17.
          if (sc.CorrectionType == null && IsVtorogodnik(s, ondate)) {
            povt[(int)sc.ClassType]++;
            povt[17]++;
          }
          // Row 24 counts students in regular full-time classes who have a development deviation
          // other than Disadapted.
          if (sc.CorrectionType == null && sc.EducationFormType == EducationFormType.FullTime && s.Deviation != null && s.Deviation.Development != null && s.Deviation.Development != DevelopmentDeviationType.Disadapted) {
            inDevClass++;
          }
        }
      }

      // Row 20 is the mentally retarded students total, reported only by correction schools.
      inDevSchool = ou.IsCorrectionSchool ? mentallyRetardedClassesStudentNumber[17] : 0;
      bool isForBlind = DB.Reports.D9.SchoolType.IsForBlind(ou);
      bool isForPartiallyBlind = DB.Reports.D9.SchoolType.IsForPartiallyBlind(ou);
      // Rows 27 and 28 go over every class of the plan, not just allClasses. A school for the
      // blind counts students in partially-blind classes, and a school for the partially blind
      // counts students in blind classes. If both flags hold, both counts run.
      if (isForBlind || isForPartiallyBlind) {
        var classes = SchoolClassDao.GetClassesByStudyPlan(sp.Id);
        foreach (SchoolClass cl in classes) {
          if (isForBlind) {
            if (cl.CorrectionType == CorrectionClassType.ForPartiallyBlind) {
              beginners += (int)SchoolClassDao.GetStudentCount(cl.Id, ondate);
            }
          }
          if (isForPartiallyBlind) {
            if (cl.CorrectionType == CorrectionClassType.ForBlint) {
              beginnersGirls += (int)SchoolClassDao.GetStudentCount(cl.Id, ondate);
            }
          }
        }
      }
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность детей-сирот и детей, оставшихся без попечения родителей (устроенные под надзор в образовательных организациях)", Osh1T2Data = sirotWithoutEveningEduForm, Osh1T2Lnum = "19" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность умственно отсталых детей (заполняет учреждение для детей с ограниченными возможностями здоровья)", Osh1T2Data = inDevSchool, Osh1T2Lnum = "20" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность детей, обучающихся индивидуально на дому по специальным программам (включая обучающихся общеобразовательных учреждений)", Osh1T2Data = countOfStudentsWithNormalDevelopment, Osh1T2Lnum = "21" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "из них (из стр.21) численность детей-инвалидов", Osh1T2Data = innvalidHomeLearning, Osh1T2Lnum = "22" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность детей, занимающихся в классах компенсирующего обучения", Osh1T2Data = regularClassome, Osh1T2Lnum = "23" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность обучающихся, воспитанников с ограниченными возможностями здоровья в обычных классах*", Osh1T2Data = inDevClass, Osh1T2Lnum = "24" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность детей-инвалидов", Osh1T2Data = innvalid, Osh1T2Lnum = "25" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность детей, обучающихся в форме семейного образования", Osh1T2Data = semeyNaOdom, Osh1T2Lnum = "26" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность слабовидящих детей, обучающихся в учреждениях для незрячих детей", Osh1T2Data = beginners, Osh1T2Lnum = "27" });
      table5.Add(new DtoOSH1T2Info { Osh1T2Name = "Численность незрячих детей, обучающихся в учреждениях для слабовидящих детей", Osh1T2Data = beginnersGirls, Osh1T2Lnum = "28" });
      // num tracks the next row number for rows that are not hard-coded.
      int num = 0;
      // Taking the class types in their named order, this loop yields rows 01 to 17. The numbers
      // are: preschool 01; first class as ten-year 02, regular 03, preschool-organised 04; second
      // class 05 and 06; third class 07 and 08; fourth to twelfth classes 09 to 17. The total row
      // 18 follows.
      for (ClassType classType = ClassType.StarshiyGruppyDetskogoSada; classType <= ClassType.TwelveClass; classType++) {
              #region
        newRow = new DtoOSH1T4Info();
        // For the first three grades, a "ten-year program" row built from slots 13 to 15 comes
        // before the regular row. The num++ keeps the regular row from reusing its hard-coded
        // number.
        if (classType == ClassType.FirstClass) {
          newRow.T4_1 = classType.GetClassText() + " (по программе десятилетней школы)";
          newRow.T4_2 = "02";
          num++;
          newRow.T4_3 = total[13];
          newRow.T4_4 = numbers[13];
          newRow.T4_5 = kompensact[13];
          newRow.T4_6 = povt[13];
          newRow.T4_7 = girlsNumbers[13];
          newRow.T4_8 = mentallyRetardedClasses[13];
          newRow.T4_9 = mentallyRetardedClassesStudentNumber[13];
          newRow.T4_10 = psyhoUnderdevelopedClasses[13];
          newRow.T4_11 = psyhoUnderdevelopedClassesStudentNumber[13];
          newRow.T4_12 = physiologicalUnderdevelopedClasses[13];
          newRow.T4_13 = physiologicalUnderdevelopedClassesStudentNumber[13];
          table4.Add(newRow);
          newRow = new DtoOSH1T4Info();
        }

        if (classType == ClassType.SecondClass) {
          newRow.T4_1 = classType.GetClassText() + " (по программе десятилетней школы)";
          newRow.T4_2 = "05";
          num++;
          newRow.T4_3 = total[14];
          newRow.T4_4 = numbers[14];
          newRow.T4_5 = kompensact[14];
          newRow.T4_6 = povt[14];
          newRow.T4_7 = girlsNumbers[14];
          newRow.T4_8 = mentallyRetardedClasses[14];
          newRow.T4_9 = mentallyRetardedClassesStudentNumber[14];
          newRow.T4_10 = psyhoUnderdevelopedClasses[14];
          newRow.T4_11 = psyhoUnderdevelopedClassesStudentNumber[14];
          newRow.T4_12 = physiologicalUnderdevelopedClasses[14];
          newRow.T4_13 = physiologicalUnderdevelopedClassesStudentNumber[14];
          table4.Add(newRow);
          newRow = new DtoOSH1T4Info();
        }

        if (classType == ClassType.ThirdClass) {
          newRow.T4_1 = classType.GetClassText() + " (по программе десятилетней школы)";
          newRow.T4_2 = "07";
          num++;
          newRow.T4_3 = total[15];
          newRow.T4_4 = numbers[15];
          newRow.T4_5 = kompensact[15];
          newRow.T4_6 = povt[15];
          newRow.T4_7 = girlsNumbers[15];
          newRow.T4_8 = mentallyRetardedClasses[15];
          newRow.T4_9 = mentallyRetardedClassesStudentNumber[15];
          newRow.T4_10 = psyhoUnderdevelopedClasses[15];
          newRow.T4_11 = psyhoUnderdevelopedClassesStudentNumber[15];
          newRow.T4_12 = physiologicalUnderdevelopedClasses[15];
          newRow.T4_13 = physiologicalUnderdevelopedClassesStudentNumber[15];
          table4.Add(newRow);
          newRow = new DtoOSH1T4Info();
        }

        newRow.T4_1 = classType.GetClassText();
        if (classType == ClassType.FirstClass) {
          newRow.T4_1 = "1-й класс (по программе 11(12) - летней школы)";
        }
        if (classType == ClassType.SecondClass) {
          newRow.T4_1 = "2-й класс (по программе 11(12) - летней школы)";
        }
        if (classType == ClassType.ThirdClass) {
          newRow.T4_1 = "3-й класс (по программе 11(12) - летней школы)";
        }

        // The num++ here lifts num from 0 to 1, so the line below numbers this row "01".
        if (classType == ClassType.StarshiyGruppyDetskogoSada) {
          newRow.T4_1 = classType.GetClassText();
          newRow.T4_2 = "01";
          num++;
        }

        // Numbers from 1 to 9 get a leading zero, and 10 or more are printed as they are.
        newRow.T4_2 = ((num >= 10) ? num.ToString() : "0" + num);
        num++;

        newRow.T4_3 = total[(int)classType];
        newRow.T4_4 = numbers[(int)classType];
        newRow.T4_5 = kompensact[(int)classType];
        newRow.T4_6 = povt[(int)classType];
        newRow.T4_7 = girlsNumbers[(int)classType];
        newRow.T4_8 = mentallyRetardedClasses[(int)classType];
        newRow.T4_9 = mentallyRetardedClassesStudentNumber[(int)classType];
        newRow.T4_10 = psyhoUnderdevelopedClasses[(int)classType];
        newRow.T4_11 = psyhoUnderdevelopedClassesStudentNumber[(int)classType];
        newRow.T4_12 = physiologicalUnderdevelopedClasses[(int)classType];
        newRow.T4_13 = physiologicalUnderdevelopedClassesStudentNumber[(int)classType];
        table4.Add(newRow);
        // Directly after the regular first-class row comes a fixed all-zero row "04". num is
        // advanced so the next row skips that number.
        if (classType == ClassType.FirstClass) {
          num++;
          newRow = new DtoOSH1T4Info {
            T4_1 = "1-й класс, организованный в дошкольном учреждении", T4_2 = "04",
            T4_3 = 0,
            T4_4 = 0,
            T4_5 = 0,
            T4_6 = 0,
            T4_7 = 0,
            T4_8 = 0,
            T4_9 = 0,
            T4_10 = 0,
            T4_11 = 0,
            T4_12 = 0,
            T4_13 = 0
          };
          table4.Add(newRow);
        }

        // After the last class type comes the total row "18", filled from slot 17 of every array.
        if (classType == ClassType.TwelveClass) {
          newRow = new DtoOSH1T4Info {
            T4_1 = "Всего сумма строк (01-17)", T4_2 = "18",
                 T4_3 = total[17],
                 T4_4 = numbers[17],
                 T4_5 = kompensact[17],
                 T4_6 = povt[17],
                 T4_7 = girlsNumbers[17],
                 T4_8 = mentallyRetardedClasses[17],
                 T4_9 = mentallyRetardedClassesStudentNumber[17],
                 T4_10 = psyhoUnderdevelopedClasses[17],
                 T4_11 = psyhoUnderdevelopedClassesStudentNumber[17],
                 T4_12 = physiologicalUnderdevelopedClasses[17],
                 T4_13 = physiologicalUnderdevelopedClassesStudentNumber[17],
          };
          table4.Add(newRow);
        }
              #endregion
      }
      data.T4Data = table4;
      data.T4DataPart2 = table5;
    }

    /// <summary>
    /// Reads the stored integer when the property exists, otherwise uses 0. The value goes into the
    /// given slot and is also added to slot 17, so after the thirteen calls slot 17 holds the sum
    /// of slots 0 to 12.
    /// </summary>
    private static void AddPrihodData(int[] t4_5row, IDictionary<OuPropertyType, OuProperty> props, OuPropertyType type, int row) {
      int t4 = 0;
      if (props.ContainsKey(type)) {
        t4 = props[type].GetDataAsInt();
      }
      t4_5row[17] += t4;
      t4_5row[row] = t4;
    }

    /// <summary>
    /// True when the student has at least one uncancelled "stay another year" order dated between
    /// one year before the date and the date itself, both inclusive.
    /// </summary>
    private bool IsVtorogodnik(Student stud, DateTime date) {
      string q = @"select count(sto.Id) from StudentToOrder sto
                            where sto.Order.OrderInfo.OrderDate between :begin and :end 
                            and sto.Order.OrderInfo.OrderType = :stayAnotherYear
                            and sto.Order.OrderInfo.CancelledBy is null
                            and sto.Student = :student";
      return Convert.ToInt32(session.CreateQuery(q)
                          .SetParameter("begin", date.AddYears(-1))
                          .SetParameter("end", date)
                          .SetParameter("stayAnotherYear", OrderType.OrderStayAtAnotherYear)
                          .SetParameter("student", stud)
                          .UniqueResult()) > 0;
    }

    /// <summary>
    /// Students whose StudentInClass row in this class covers the date. FillT4 uses the result both
    /// for counts and for per-student checks.
    /// </summary>
    private IList<Student> GetStudents(SchoolClass sc, DateTime date) {
      return session.CreateQuery("select p.Student from StudentInClass as p where p.SchoolClass.Id=:classId and " +
        ":now between p.Period.BeginDate and p.Period.EndDate")
        .SetParameter("classId", sc.Id)
        .SetParameter("now", date)
        .List<Student>();
    }

    /// <summary>
    /// Loads the property slots of a folder for this institution and thisYear. Slots with no stored
    /// property are dropped, so the list holds only values that were actually entered.
    /// </summary>
    private IList<OuProperty> GetOsh1CharsInFolderByInnerId(Ou o, OuPropertyFolder folderType) {
      IList<OuPropertyWithType> prop = OuPropertyDao.GetForFolder(o.Id, folderType, thisYear.Id);
      return prop.Where(prop1 => prop1.Property != null).Select(prop1 => prop1.Property).ToList();
    }

    /// <summary>
    /// Counts distinct StudentInClass rows on the date, in the plan's full-time classes, whose
    /// student has an Invalid deviation set.
    /// </summary>
    private int GetCountOfStudentsInvalid(DtoStudyPlan sp, DateTime date) {
      return Convert.ToInt32(session.CreateQuery(@"select count(distinct sic.Id)
					from  StudentInClass as sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = :normal and
					:date between sic.Period.BeginDate and sic.Period.EndDate and                    
                    sic.Student.Deviation.Invalid is not null")
                         .SetParameter("planId", sp.Id)
                         .SetParameter("normal", EducationFormType.FullTime)
                         .SetParameter("date", date)
                         .UniqueResult());
    }

    /// <summary>
    /// Narrows the disabled count to individual study whose health deviation text equals the
    /// HomeLearningInvalid parameter. These are the disabled students taught at home, row 22.
    /// </summary>
    private int GetCountOfStudentsIndividualStudyInvalid(DtoStudyPlan sp, DateTime date) {
      return Convert.ToInt32(session.CreateQuery(@"select count(distinct sic.Id) 
					from StudentInClass as sic                    
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
					:date between sic.Period.BeginDate and sic.Period.EndDate and                    
                    sic.StudyType  = :individual and
                    sic.Student.Deviation.Invalid is not null and  
                    sic.Student.Deviation.Health.Text = :devType")
                            .SetParameter("planId", sp.Id)
                            .SetParameter("individual", StudyType.Individual)
                            .SetParameter("date", date)
                            .SetParameter("devType", HealthDeviationType.HomeLearningInvalid)
                         .UniqueResult());
    }

    /// <summary>
    /// Counts distinct StudentInClass rows on the date with the given study type, in the plan's
    /// classes whose EducationFormType is 0.
    /// </summary>
    private int GetCountOfStudentsByStudyType(DtoStudyPlan sp, DateTime date, StudyType studyType) {
      return Convert.ToInt32(session.CreateQuery(@"select count(distinct sic.Id) from StudentInClass as sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and
					:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.StudyType  = :studyType")
                         .SetParameter("planId", sp.Id)
                         .SetParameter("studyType", studyType)
                         .SetParameter("date", date)
                         .UniqueResult());
    }

    /// <summary>
    /// Counts students with an Orphan record. The date comes from the ondate field, not from a
    /// parameter.
    /// </summary>
    private int GetCountOfStudentsSirotWithoutEveningEduForm(DtoStudyPlan sp) {
      return Convert.ToInt32(session.CreateQuery(@"select count(sic.Id) 
					from StudentInClass as sic 
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
		   			:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.Student.Orphan is not null")
                         .SetParameter("planId", sp.Id)
                         .SetParameter("date", ondate)
                         .UniqueResult());
    }

    /// <summary>
    /// Builds table 5, students by birth year. With presYear = YearNumber - 5, index j stands for
    /// birth year presYear - j and age 5 + j. Index 13 collects presYear - 13 and earlier, and slot
    /// 14 holds column totals. Example: a student born in YearNumber - 11 lands at j = 6, on row
    /// "07" with the label "11 лет".
    /// </summary>
    private void FillT5() {
      var t21 = new int[15];
      var t22 = new int[15];
      var t3 = new int[15];
      var t4 = new int[15];
      var t7 = new int[15];
      var t8 = new int[15];

      var t6 = 0;

      var result = new List<DtoOSH1T5Info>();
      DtoOSH1T5Info curRow;
      var studList = GetStudentsInClassNow();

      // The loop fills the labels: birth years t21, ages t22, row numbers t3.
      int presYear = thisYear.YearNumber - 5;
      int j;
      for (j = 0; j <= 13; j++) {
        t21[j] = presYear - j;
        t22[j] = 5 + j;
        t3[j] = j + 1;
      }

      foreach (StudentInClass sic in studList) {
        // Students without a birth date are left out of every count, including the
        // correction-class figure.
        if (sic.Student.Person.BirthDate != null) {
          // Correction-class students are not placed in the age rows. They add to T5_16 only when
          // presYear minus their birth year is greater than 10.
          if (sic.SchoolClass.CorrectionType != null) {
            if ((presYear - sic.Student.Person.BirthDate.Value.Year) > 10) {
              t6++;
            }
          } else {
            // Students born after presYear, that is younger than the first row, are skipped.
            if (sic.Student.Person.BirthDate != null && sic.Student.Person.BirthDate.Value.Year <= presYear) {
              // Looks up the student's class again for the upper-grade column. UniqueResult fails
              // if the student has more than one class row covering the report date.
              SchoolClass sc = GetCurrentClass(sic.Student, ondate);
              // Birth years from presYear - 12 to presYear map to index 0 to 12. Older students
              // fall into the open-ended index 13.
              if (sic.Student.Person.BirthDate.Value.Year >= presYear - 12) {
                t4[presYear - sic.Student.Person.BirthDate.Value.Year]++;
                if (sic.Student.Person.Sex == Sex.Female) {
                  t7[presYear - sic.Student.Person.BirthDate.Value.Year]++;
                }
                // Classes above the ninth count as upper grades in column 5.
                if (sc != null && sc.ClassType > ClassType.NinthClass) {
                  t8[presYear - sic.Student.Person.BirthDate.Value.Year]++;
                }
              } else {
                if (sic.Student.Person.Sex == Sex.Female) {
                  t7[13]++;
                }
                t4[13]++;
                if (sc != null && sc.ClassType > ClassType.NinthClass) {
                  t8[13]++;
                }
              }
            }
          }
        }
      }

      for (j = 0; j <= 13; j++) {
        curRow = new DtoOSH1T5Info { T5_1_1 = t21[j] + " г.", T5_1_2 = t22[j] + " лет" };
        if (j == 13) {
          curRow.T5_1_1 = t21[j] + " г. и ранее";
          curRow.T5_1_2 = t22[j] + " лет и старше";
        }
        // Row numbers 1 to 9 get a leading zero, giving "01" to "14".
        curRow.T5_2 = t3[j].ToString().Length > 1 ? t3[j].ToString() : "0" + t3[j];
        curRow.T5_3 = t4[j].ToString();
        t4[14] += t4[j];
        curRow.T5_4 = t7[j].ToString();
        t7[14] += t7[j];
        // The first eight rows print "X" in the upper-grade column, and their counts are not added
        // to the total. Only rows 8 to 13 add to t8[14].
        if (j < 8)
          curRow.T5_5 = "X";
        else {
          curRow.T5_5 = t8[j].ToString();
          t8[14] += t8[j];
        }
        result.Add(curRow);
      }
      data.T5Data = result;
      var enh = new DtoOSH1T5EnhInfo {
                                     T5_15_3 = t4[14],
                                     T5_15_4 = t7[14],
                                     T5_15_5 = t8[14],
                                     T5_16 = t6
      };
      data.T5EnhInfo = enh;
    }

    /// <summary>
    /// Class of the student's StudentInClass row that covers the date. It returns null when none
    /// does.
    /// </summary>
    private SchoolClass GetCurrentClass(Student student, DateTime date) {
      return session.CreateQuery("select p.SchoolClass from StudentInClass as p where p.Student.Id=:studentId and " +
        ":now between p.Period.BeginDate and p.Period.EndDate")
        .SetParameter("studentId", student.Id)
        .SetParameter("now", date)
        .UniqueResult<SchoolClass>();
    }

    /// <summary>
    /// Fills table 6, staff by position. Row 01 is the teacher count on the report date. One more
    /// row follows per stored T6 property, in the order the DAO returns them. For the doctor and
    /// nurse property types, the stored value is replaced by a count of actual staff positions.
    /// </summary>
    private void FillT6() {
      int ikrs = 0, ikrsx = 0;
      int vrsx = 0, vrs = 0;
      
      IList<OuProperty> propList0 = GetOsh1CharsInFolderByInnerId(ou, OuPropertyFolder.Osh1_2009_T6);
      var dict0 = new Dictionary<OuPropertyType, int>();
      // Maps each property type to its printed row number. A stored property of a type missing
      // here throws KeyNotFoundException at the lookup below.
      dict0.Add(OuPropertyType.OSH1_2009_3_B, 2);
      dict0.Add(OuPropertyType.OSH1_2009_3_C, 3);
      dict0.Add(OuPropertyType.OSH1_2009_3_D, 4);
      dict0.Add(OuPropertyType.OSH1_2009_3_E, 5);
      dict0.Add(OuPropertyType.OSH1_2009_3_F, 6);

      var table6 = new List<DtoOSH1T6Info>();
      var addRow = new DtoOSH1T6Info() {T6_1 = "Учитель", T6_2 = "01", T6_3 = OuDao.GetCountTeacherInOu(ou, ondate).ToString()};
      table6.Add(addRow);
      foreach (OuProperty p in propList0) {
        addRow = new DtoOSH1T6Info {T6_1 = properties[p.OuPropertyType].Text, T6_2 = dict0[p.OuPropertyType].ToString("00"), T6_3 = p.GetDataAsInt().ToString()};
        if (p.OuPropertyType == OuPropertyType.OSH1_2009_3_E) {
          // The ref counters start at zero on every call, so the value shown is the count for this
          // job list alone.
          addRow.T6_3 = IncreaseWorkers(ou, doctJob, ref vrsx, ref vrs, ondate).ToString();
        }
        if (p.OuPropertyType == OuPropertyType.OSH1_2009_3_F) {
          addRow.T6_3 = IncreaseWorkers(ou, nurseJob, ref ikrsx, ref ikrs, ondate).ToString();
        }
        table6.Add(addRow);
      }
      data.T6Data = table6;
    }

    /// <summary>
    /// Loads the distinct positions (Stavka) that this institution's workers hold on the date for
    /// the listed job ids. IncreaseStaff then reduces them to a per-worker count.
    /// </summary>
    private int IncreaseWorkers(Ou o, string jobList, ref int inStaff, ref int total, DateTime date) {
      // RemoveEmptyEntries skips empty pieces, so an empty job list string yields no ids.
      var jobIds = jobList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => Int64.Parse(t)).ToList();
      string q = @"select distinct s from
Worker w, Stavka s where w.Ou = :ou and s.Worker = w and s.Job.Id in (:jobs) and
:d between s.Period.BeginDate and s.Period.EndDate";
      var query = session.CreateQuery(q);
      query = query.SetParameter("ou", o).SetParameterList("jobs", jobIds).SetParameter("d", date);
      return IncreaseStaff(query.List(), ref inStaff, ref total);
    }

    /// <summary>
    /// Counts distinct workers among the positions. A worker with any NotValidated position goes
    /// into recordedWorkers and is removed from currentWorkers. A worker with only Validated
    /// positions stays in currentWorkers. Example: worker A has one Validated and one NotValidated
    /// position and worker B has one Validated, so recorded is {A}, current is {B}, inStaff grows
    /// by 1 and the result is 2.
    /// </summary>
    private static int IncreaseStaff(IList stavka, ref  int inStaff, ref int total) {
      IList<Worker> recordedWorkers = new List<Worker>();
      IList<Worker> currentWorkers = new List<Worker>();
      foreach (Stavka stav in stavka) {
        // Once a worker is in recordedWorkers, a later Validated position cannot move them back.
        // The order of positions therefore does not change the final sets.
        if (stav.JobType == JobType.Validated && !recordedWorkers.Contains(stav.Worker) && !currentWorkers.Contains(stav.Worker)) {
          currentWorkers.Add(stav.Worker);
        }

        if (stav.JobType == JobType.NotValidated) {
          if (currentWorkers.Contains(stav.Worker)) {
            currentWorkers.Remove(stav.Worker);
          }
          if (!recordedWorkers.Contains(stav.Worker)) {
            recordedWorkers.Add(stav.Worker);
          }
        }
      }
      // Both ref counters are increased rather than set, and the return value is the updated
      // total.
      inStaff = inStaff + recordedWorkers.Count;
      total = total + currentWorkers.Count + recordedWorkers.Count;
      return total;
    }

    /// <summary>
    /// Fills table 7, a single "Всего" row with the class and student counts for the first and
    /// second shifts. Classes on any other shift count in neither column.
    /// </summary>
    private void FillT7() {
      IList<SchoolClass> classesCount = allClasses;
      var table7 = new DtoOSH1T7Info { T7_1 = "Всего", T7_2 = "01" };
      foreach (SchoolClass sc in classesCount) {
        if (sc.Smena == SmenaType.First) {
          table7.T7_3 += 1;
          table7.T7_4 += GetStudCount(sc, ondate);
        }
        if (sc.Smena == SmenaType.Second) {
          table7.T7_5 += 1;
          table7.T7_6 += GetStudCount(sc, ondate);
        }
      }
      data.T7Data = table7;
    }

    #region T15
    /// <summary>
    /// Builds table 15, the leavers by reason. Row 01 is the total, and each reason in dictionary
    /// key order follows, numbered from 02. Reasons equal to Other are listed but left out of the
    /// total.
    /// </summary>
    public IList<DtoOSH1T15Info> FillT15() {
      IList<LeavingReasonTypeForOSHEx> lreList = session.CreateQuery("from LeavingReasonTypeForOSHEx t order by t.Key").List<LeavingReasonTypeForOSHEx>();
      var result = new List<DtoOSH1T15Info> { new DtoOSH1T15Info { T15_1 = "Всего выбыло (сумма строк 02-06, 08-15)", T15_2 = "01" } };
      int zeroIdx = 2;
      foreach (var leavingReason in lreList) {
        // Without a previous study year there is no date window. The row then carries only the
        // reason text, and no counts are added to it.
        var table11 = lastYear == null ? new DtoOSH1T15Info { T15_1 = leavingReason.Text } : GetOsh1T15ByReason(leavingReason.Key);
        table11.T15_2 = zeroIdx.ToString("00");
        zeroIdx++;
        if (leavingReason.Key != LeavingReasonTypeForOSH.Other) {
          result[0].T15_3 += table11.T15_3;
          result[0].T15_4 += table11.T15_4;
          result[0].T15_5 += table11.T15_5;
        }
        result.Add(table11);
      }
      return result;
    }
    #endregion

    /// <summary>
    /// Builds table 16, foreign language study. Rows 01 to 03 come from GetT16ByClasses for three
    /// grade bands. Row 04 adds up their main columns. Row 05 collects their second-language
    /// sub-figures, the T16_5_* values, into columns 3 to 10.
    /// </summary>
    private void FillT16() {
      var dontKnow = new List<DtoOSH1T16Info>();
      var inosss = new DtoOSH1T16Info { T16_1 = "из них (стр.04) изучающих 2-ой иностранный язык", T16_2 = "05" };
      var sum = new DtoOSH1T16Info { T16_1 = "Всего (сумма строк 01-03)", T16_2 = "04" };
      var smth = GetT16ByClasses(ClassType.FirstClass, ClassType.FourthClass);
      smth.T16_1 = "1-4 классы";
      smth.T16_2 = "01";
      dontKnow.Add(smth);

      smth = GetT16ByClasses(ClassType.FifthClass, ClassType.NinthClass);
      smth.T16_1 = "5-9 классы";
      smth.T16_2 = "02";
      dontKnow.Add(smth);

      smth = GetT16ByClasses(ClassType.TenthClass, ClassType.TwelveClass);
      smth.T16_1 = "10-11 (12) классы";
      smth.T16_2 = "03";
      dontKnow.Add(smth);

      foreach (var info in dontKnow) {
        sum.T16_3 += info.T16_3;
        sum.T16_4 += info.T16_4;
        sum.T16_5 += info.T16_5;
        sum.T16_6 += info.T16_6;
        sum.T16_7 += info.T16_7;
        sum.T16_8 += info.T16_8;
        sum.T16_9 += info.T16_9;
        sum.T16_10 += info.T16_10;
        inosss.T16_3 += info.T16_5_3;
        inosss.T16_4 += info.T16_5_4;
        inosss.T16_5 += info.T16_5_5;
        inosss.T16_6 += info.T16_5_6;
        inosss.T16_7 += info.T16_5_7;
        inosss.T16_8 += info.T16_5_8;
        inosss.T16_9 += info.T16_5_9;
        inosss.T16_10 += info.T16_5_10;
      }
      dontKnow.Add(sum);
      dontKnow.Add(inosss);
      data.T16Data = dontKnow;
    }

    /// <summary>
    /// Builds table 17, the advanced-learning directions. Row 01 starts from the Humanitarian
    /// figures and is inserted at the front at the end. The other directions follow in key order,
    /// numbered from 02. Only rows 02 to 06 are added into row 01.
    /// </summary>
    private void FillT17() {
      var result = new List<DtoOSH1T17Info>();
      IEnumerable<AdvancedLearningTypeEx> m =
          session.CreateQuery("from AdvancedLearningTypeEx t order by t.Key").List<AdvancedLearningTypeEx>().Where(
              t => t.Key != AdvancedLearningType.Humanitarian);
      var sp = GetOsh1T17InfoByStType(AdvancedLearningType.Humanitarian);
      sp.T17_1 = "Гуманитарный - всего";
      sp.T17_2 = "01";
      int number = 2;
      foreach (AdvancedLearningTypeEx e in m) {
        var se = GetOsh1T17InfoByStType(e.Key);
        se.T17_1 = e.Text;
        se.T17_2 = number.ToString("00");

        // The number < 7 limit means that which directions go into row 01 depends only on their
        // position in key order.
        if (number < 7) {
          sp.T17_3 += se.T17_3;
          sp.T17_4 += se.T17_4;
          sp.T17_5 += se.T17_5;
          sp.T17_6 += se.T17_6;
          sp.T17_7 += se.T17_7;
          sp.T17_8 += se.T17_8;
          sp.T17_9 += se.T17_9;
          sp.T17_10 += se.T17_10;
        }
        number++;
        result.Add(se);
      }
      result.Insert(0, sp);
      data.T17Data = result;
    }

    /// <summary>
    /// Computes one direction's row for three grade bands: 1 to 4, 5 to 9 and 10 to 12. T17_3 to
    /// T17_5 count matching lesson-group rows, T17_7 to T17_9 count distinct students in those
    /// groups on the date, and T17_6 and T17_10 are the two sums. The same query object is reused,
    /// with only the class bounds changed between bands.
    /// </summary>
    private DtoOSH1T17Info GetOsh1T17InfoByStType(AdvancedLearningType type) {
            var res = new DtoOSH1T17Info();
      var allStudentsOnDate = new ArrayList();
      allStudentsOnDate.Clear();

      // Only normal lessons in full-time, non-correction classes of this institution and thisYear
      // are matched.
      var query = session.CreateQuery(@"from LessonsInGroup lg 
where (lg.Group.SchoolClass.ClassType between :minClass and :maxClass) and (lg.Lesson.AdvLearningType=:type) and 
(lg.Group.SchoolClass.StudyPlan.StudyYear=:year) and (lg.Group.SchoolClass.StudyPlan.Ou.Id = :ouId) and 
(lg.Group.SchoolClass.CorrectionType is null) and (lg.Group.SchoolClass.EducationFormType = :eduForm) and 
(lg.Lesson.LessonType = :lessonType)")
.SetParameter("minClass", ClassType.FirstClass)
.SetParameter("maxClass", ClassType.FourthClass)
.SetParameter("type", type)
.SetParameter("year", thisYear)
.SetParameter("ouId", ou.Id)
.SetParameter("eduForm", EducationFormType.FullTime)
.SetParameter("lessonType", LessonType.Normal);

      IList<LessonsInGroup> firstGroup = query.List<LessonsInGroup>();
      res.T17_3 = firstGroup.Count;
      res.T17_6 += res.T17_3;

      foreach (LessonsInGroup lg1 in firstGroup) {
        IList<Student> studentsOnDate = GetAllStudentsOnDate(lg1.Group, ondate);
        foreach (Student stud in studentsOnDate) {
          if (!allStudentsOnDate.Contains(stud)) {
            allStudentsOnDate.Add(stud);
          }
        }
      }

      // The student set is de-duplicated within one band, so a student in two groups of the same
      // band counts once.
      res.T17_7 = allStudentsOnDate.Count;
      res.T17_10 += res.T17_7;

      // SetParameter on the existing query replaces the earlier bounds. The other parameters carry
      // over unchanged.
      var thirdGroup = query.SetParameter("minClass", ClassType.FifthClass).SetParameter("maxClass", ClassType.NinthClass).List<LessonsInGroup>();
      res.T17_4 = thirdGroup.Count;
      res.T17_6 += res.T17_4;
      // The set is cleared per band, so a student found in two bands is counted in each of them.
      allStudentsOnDate.Clear();
      foreach (LessonsInGroup lg1 in thirdGroup) {
        IList<Student> studentsOnDate = GetAllStudentsOnDate(lg1.Group, ondate);
        foreach (Student stud in studentsOnDate) {
          if (!allStudentsOnDate.Contains(stud)) {
            allStudentsOnDate.Add(stud);
          }
        }
      }
      res.T17_8 = allStudentsOnDate.Count;
      res.T17_10 += res.T17_8;

      var fourthGroup = query.SetParameter("minClass", ClassType.TenthClass).SetParameter("maxClass", ClassType.TwelveClass).List<LessonsInGroup>();
      res.T17_5 = fourthGroup.Count;
      res.T17_6 += res.T17_5;
      allStudentsOnDate.Clear();
      foreach (LessonsInGroup lg1 in fourthGroup) {
        IList<Student> studentsOnDate = GetAllStudentsOnDate(lg1.Group, ondate);
        foreach (Student stud in studentsOnDate) {
          if (!allStudentsOnDate.Contains(stud)) {
            allStudentsOnDate.Add(stud);
          }
        }
      }
      res.T17_9 = allStudentsOnDate.Count;
      res.T17_10 += res.T17_9;
      return res;
    }

    /// <summary>
    /// Returns one band's figures for table 16. Each lesson is sorted by Subject.InnerId: 0, 1 and
    /// 2 go to three categories and any other value to the fourth. Per category it counts the
    /// lesson's groups and the distinct students. Students who appear in two categories are then
    /// compared, and the category whose lesson wins gets the second-language sub-figures.
    /// </summary>
    private DtoOSH1T16Info GetT16ByClasses(ClassType beginNum, ClassType endNum) {
      var res = new DtoOSH1T16Info();
      var engFirst = new Dictionary<Student, Lesson>();
      var firstForeign = new Dictionary<Student, Lesson>();
      var engSec = new Dictionary<Student, Lesson>();
      var secForeign = new Dictionary<Student, Lesson>();

      // Distinct lessons of the foreign-language subject group in this band, limited to normal
      // lessons in non-correction classes of this institution and year with EducationFormType 0.
      var query = session.CreateQuery(@"select distinct lg.Lesson from LessonsInGroup lg 
                where 
                (lg.Group.SchoolClass.ClassType between :bnum and :enum) and 
                (lg.Lesson.Subject.GroupSubject = :foreign) and 
                (lg.Group.SchoolClass.StudyPlan.StudyYear=:thisyear) and 
                (lg.Group.SchoolClass.StudyPlan.Ou.Id = :oucode) and 
                (lg.Group.SchoolClass.CorrectionType is null) and 
(lg.Group.SchoolClass.EducationFormType=0) and
(lg.Lesson.LessonType = :lessonType)")
.SetParameter("bnum", beginNum)
.SetParameter("enum", endNum)
.SetParameter("oucode", ou.Id)
.SetParameter("thisyear", thisYear)
.SetParameter("lessonType", LessonType.Normal)
.SetParameter("foreign", GroupSubject.ForeignLanguage);

      IList<Lesson> langs = query.List<Lesson>();
      foreach (Lesson l in langs) {
        long index = l.Subject.InnerId;
        // The InnerId range check sends negative values and values above 2 to the fourth category.
        if (index <= 2L && index >= 0L) {
          switch ((int)index) {
            case 0:
              foreach (var stGroup in l.Groups) {
                res.T16_3 += 1;
                foreach (var s in GetAllStudentsOnDate(stGroup, ondate)) {
                  // Each dictionary keeps only the first lesson seen for a student in that
                  // category. Later lessons of the same category are ignored in the comparisons
                  // below.
                  if (!engFirst.ContainsKey(s)) {
                    engFirst.Add(s, l);
                  }
                }
              }
              break;
            case 1:
              foreach (var stGroup in l.Groups) {
                res.T16_7 += 1;
                foreach (var s in GetAllStudentsOnDate(stGroup, ondate)) {
                  if (!firstForeign.ContainsKey(s)) {
                    firstForeign.Add(s, l);
                  }
                }
              }
              break;
            case 2:
              foreach (var stGroup in l.Groups) {
                res.T16_5 += 1;
                foreach (var s in GetAllStudentsOnDate(stGroup, ondate)) {
                  if (!engSec.ContainsKey(s)) {
                    engSec.Add(s, l);
                  }
                }
              }
              break;
          }
        } else {
          foreach (var stGroup in l.Groups) {
            res.T16_9 += 1;
            foreach (var s in GetAllStudentsOnDate(stGroup, ondate)) {
              if (!secForeign.ContainsKey(s)) {
                secForeign.Add(s, l);
              }
            }
          }
        }
      }

      // The student counts are the dictionary sizes, so each student counts once per category.
      res.T16_4 += engFirst.Count;
      res.T16_8 += firstForeign.Count;
      res.T16_6 += engSec.Count;
      res.T16_10 += secForeign.Count;
      ArrayList alreadyCountedList4aY = new ArrayList();
      ArrayList alreadyCountedList5oc = new ArrayList();
      ArrayList alreadyCountedList6e = new ArrayList();
      ArrayList alreadyCountedList7of = new ArrayList();

      // For each student shared between this category and another, the pair is counted here when
      // this category's lesson wins CompareFederalHours. A student can add several times, once for
      // each other category beaten. The winning lesson is recorded once in the list.
      foreach (Student s in engFirst.Keys) {
        if (secForeign.ContainsKey(s)) {
          if (CompareFederalHours(engFirst, secForeign, s)) {
               res.T16_5_4 += 1;
            if (!alreadyCountedList4aY.Contains(engFirst[s])) {
              alreadyCountedList4aY.Add(engFirst[s]);
            }
          }
        }
        if (firstForeign.ContainsKey(s)) {
          if (CompareFederalHours(engFirst, firstForeign, s)) {
            res.T16_5_4 += 1;
            if (!alreadyCountedList4aY.Contains(engFirst[s])) {
              alreadyCountedList4aY.Add(engFirst[s]);
            }
          }
        }
        if (engSec.ContainsKey(s)) {
          if (CompareFederalHours(engFirst, engSec, s)) {
            res.T16_5_4 += 1;
            if (!alreadyCountedList4aY.Contains(engFirst[s])) {
              alreadyCountedList4aY.Add(engFirst[s]);
            }
          }
        }
      }

      foreach (Student s in firstForeign.Keys) {
        if (secForeign.ContainsKey(s)) {
          if (CompareFederalHours(firstForeign, secForeign, s)) {
            res.T16_5_8 += 1;
            if (!alreadyCountedList5oc.Contains(firstForeign[s])) {
              alreadyCountedList5oc.Add(firstForeign[s]);
            }
          }
        }
        if (engFirst.ContainsKey(s)) {
          if (CompareFederalHours(firstForeign, engFirst, s)) {
            res.T16_5_8 += 1;
            if (!alreadyCountedList5oc.Contains(firstForeign[s])) {
              alreadyCountedList5oc.Add(firstForeign[s]);
            }
          }
        }
        if (engSec.ContainsKey(s)) {
          if (CompareFederalHours(firstForeign, engSec, s)) {
            res.T16_5_8 += 1;
            if (!alreadyCountedList5oc.Contains(firstForeign[s])) {
              alreadyCountedList5oc.Add(firstForeign[s]);
            }
          }
        }
      }

      foreach (Student s in engSec.Keys) {
        if (secForeign.ContainsKey(s)) {
          if (CompareFederalHours(engSec, secForeign, s)) {
            res.T16_5_6 += 1;
            if (!alreadyCountedList6e.Contains(engSec[s])) {
              alreadyCountedList6e.Add(engSec[s]);
            }
          }
        }
        if (engFirst.ContainsKey(s)) {
          if (CompareFederalHours(engSec, engFirst, s)) {
            res.T16_5_6 += 1;
            if (!alreadyCountedList6e.Contains(engSec[s])) {
              alreadyCountedList6e.Add(engSec[s]);
            }
          }
        }
        if (firstForeign.ContainsKey(s)) {
          if (CompareFederalHours(engSec, firstForeign, s)) {
            res.T16_5_6 += 1;
            if (!alreadyCountedList6e.Contains(engSec[s])) {
              alreadyCountedList6e.Add(engSec[s]);
            }
          }
        }
      }

      foreach (Student s in secForeign.Keys) {
        if (engFirst.ContainsKey(s)) {
          if (CompareFederalHours(secForeign, engFirst, s)) {
            res.T16_5_10 += 1;
            if (!alreadyCountedList7of.Contains(secForeign[s])) {
              alreadyCountedList7of.Add(secForeign[s]);
            }
          }
        }
        if (firstForeign.ContainsKey(s)) {
          if (CompareFederalHours(secForeign, firstForeign, s)) {
            res.T16_5_10 += 1;
            if (!alreadyCountedList7of.Contains(secForeign[s])) {
              alreadyCountedList7of.Add(secForeign[s]);
            }
          }
        }
        if (engSec.ContainsKey(s)) {
          if (CompareFederalHours(secForeign, engSec, s)) {
            res.T16_5_10 += 1;
            if (!alreadyCountedList7of.Contains(secForeign[s])) {
              alreadyCountedList7of.Add(secForeign[s]);
            }
          }
        }
      }

      // The T16_5_3, _5, _7 and _9 figures are the numbers of distinct winning lessons per
      // category. The matching _4, _6, _8 and _10 figures count the winning student pairs.
      res.T16_5_3 = alreadyCountedList4aY.Count;
      res.T16_5_7 = alreadyCountedList5oc.Count;
      res.T16_5_5 = alreadyCountedList6e.Count;
      res.T16_5_9 = alreadyCountedList7of.Count;

      return res;
    }

    /// <summary>
    /// Decides whether the student's lesson in the first dictionary outranks the one in the second.
    /// The larger total of federal, regional and institution hours wins. On equal totals, strictly
    /// greater federal hours win. Example: 2+1+0 against 3+0+0 ties at 3, and federal 2 &lt; 3
    /// gives false. The reverse call returns true, and a full tie returns false both ways.
    /// </summary>
    private static bool CompareFederalHours(IDictionary<Student, Lesson> alreadyFirstCountedList, IDictionary<Student, Lesson> alreadySecondCountedList, Student stud)
    {
      double hours1 = alreadyFirstCountedList[stud].SubjectHours.HoursFederal + alreadyFirstCountedList[stud].SubjectHours.HoursRegional +
                      alreadyFirstCountedList[stud].SubjectHours.HoursOu;
      double hours2 = alreadySecondCountedList[stud].SubjectHours.HoursFederal + alreadySecondCountedList[stud].SubjectHours.HoursRegional +
                      alreadySecondCountedList[stud].SubjectHours.HoursOu;

      // This is an exact comparison of double sums, so values that differ only by rounding are
      // treated as different totals.
      if (hours1 == hours2) {

        return alreadyFirstCountedList[stud].SubjectHours.HoursFederal > alreadySecondCountedList[stud].SubjectHours.HoursFederal;

      }
      return hours1 > hours2;
    }

    /// <summary>
    /// Builds table 18, the upper-grade profiles. Each day class from grade 10 to 12 without a
    /// correction type adds one class and its student count to its profile. Row 01 sums every
    /// profile and row 02 sums the four technological ones.
    /// </summary>
    private void FillT18() {
      var rows = new List<DtoOsh1T18Info>();
      long total = 0, totalAll = 0,
          technoTotal = 0, technoTotalAll = 0,
          infTechno = 0, infTechnoKol = 0,
          agroTechno = 0, agroTechnoNumber = 0,
          indusTechno = 0, indusTechnoNumber = 0,
          othTechno = 0, othTechnoNumber = 0,
          physMathTotal = 0, physMathTotalNumber = 0,
          physHimTotal = 0, physHimTotalNumber = 0,
          chemBioTotal = 0, chemBioTotalNumber = 0,
          bioGeoTotal = 0, bioGeoTotalNumber = 0,
          socEconTotal = 0, socEconTotalNumber = 0,
          socGumTotal = 0, socGumTotalNumber = 0,
          filTotal = 0, filTotalNumber = 0,
          artEsthTototal = 0, artEsthTotalNumber = 0,
          deffTotal = 0, deffTotalNumber = 0,
          othTotal = 0, othTotalNumber = 0;
      IList<SchoolClass> schoolClassList = SchoolClassDao.GetDayClassesWithoutCorrection(studyPlan.Id, ClassType.TenthClass, ClassType.TwelveClass);
      foreach (SchoolClass sc in schoolClassList) {
        // The match is on the profile's display text. A class whose text equals none of these
        // cases is counted in no row, not even the total.
        switch (sc.ClassProfileType.GetText()) {
          case "Информационно-технологический":
            infTechno += 1;
            infTechnoKol += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Агротехнологический":
            agroTechno += 1;
            agroTechnoNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Индустриально-технологический":
            indusTechno += 1;
            indusTechnoNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Другой технологический":
            othTechno += 1;
            othTechnoNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Физико-математический":
            physMathTotal += 1;
            physMathTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Физико-химический":
            physHimTotal += 1;
            physHimTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Химико-биологический":
            chemBioTotal += 1;
            chemBioTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Биолого-географический":
            bioGeoTotal += 1;
            bioGeoTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Социально-экономический":
            socEconTotal += 1;
            socEconTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Социально-гуманитарный":
            socGumTotal += 1;
            socGumTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Филологический":
            filTotal += 1;
            filTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Художественно-эстетический":
            artEsthTototal += 1;
            artEsthTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Оборонно-спортивный":
            deffTotal += 1;
            deffTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
          case "Другой":
            othTotal += 1;
            othTotalNumber += SchoolClassDao.GetStudentCount(sc.Id, ondate);
            break;
        }
      }
      // The totals are taken from the fourteen per-profile counters, so they always equal the sum
      // of the rows listed below.
      total = infTechno + agroTechno + indusTechno + othTechno + physMathTotal + physHimTotal + chemBioTotal + bioGeoTotal + socEconTotal + socGumTotal + filTotal + artEsthTototal + deffTotal + othTotal;
      totalAll = infTechnoKol + agroTechnoNumber + indusTechnoNumber + othTechnoNumber + physMathTotalNumber + physHimTotalNumber + chemBioTotalNumber + bioGeoTotalNumber + socEconTotalNumber + socGumTotalNumber + filTotalNumber + artEsthTotalNumber + deffTotalNumber + othTotalNumber;
      technoTotal = infTechno + agroTechno + indusTechno + othTechno;
      technoTotalAll = infTechnoKol + agroTechnoNumber + indusTechnoNumber + othTechnoNumber;
      rows.Add(new DtoOsh1T18Info { T18_1 = "Всего (сумма строк 02, 07-16)", T18_2 = "01", T18_3 = total, T18_4 = totalAll });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Технологический – всего (сумма стр.03-06)", T18_2 = "02", T18_3 = technoTotal, T18_4 = technoTotalAll });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Информационно-технологический", T18_2 = "03", T18_3 = infTechno, T18_4 = infTechnoKol });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Агротехнологический", T18_2 = "04", T18_3 = agroTechno, T18_4 = agroTechnoNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Индустриально-технологический", T18_2 = "05", T18_3 = indusTechno, T18_4 = indusTechnoNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Другие технологические", T18_2 = "06", T18_3 = othTechno, T18_4 = othTechnoNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Физико-математический", T18_2 = "07", T18_3 = physMathTotal, T18_4 = physMathTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Физико-химический", T18_2 = "08", T18_3 = physHimTotal, T18_4 = physHimTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Химико-биологический", T18_2 = "09", T18_3 = chemBioTotal, T18_4 = chemBioTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Биолого-географический", T18_2 = "10", T18_3 = bioGeoTotal, T18_4 = bioGeoTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Социально-экономический", T18_2 = "11", T18_3 = socEconTotal, T18_4 = socEconTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Социально-гуманитарный", T18_2 = "12", T18_3 = socGumTotal, T18_4 = socGumTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Филологический", T18_2 = "13", T18_3 = filTotal, T18_4 = filTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Художественно-эстетический", T18_2 = "14", T18_3 = artEsthTototal, T18_4 = artEsthTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Оборонно-спортивный", T18_2 = "15", T18_3 = deffTotal, T18_4 = deffTotalNumber });
      rows.Add(new DtoOsh1T18Info { T18_1 = "Другие", T18_2 = "16", T18_3 = othTotal, T18_4 = othTotalNumber });
      data.T18Data = rows;
    }

    /// <summary>
    /// Counts students who left the institution for one reason, in three grade bands. The window
    /// runs from the start of the previous study year to the start of this one.
    /// </summary>
    private DtoOSH1T15Info GetOsh1T15ByReason(LeavingReasonTypeForOSH  oshReason) {
      var row = new DtoOSH1T15Info();

      // thisEnd takes the begin date of thisYear, so the window ends where the current year
      // starts. Both ends are inclusive in the between below.
      DateTime lastStart = lastYear.Period.BeginDate.Value, thisEnd = thisYear.Period.BeginDate.Value;
      // The reason dictionary is cached by the query cache. First throws if the reason is missing
      // from it.
      var list = session.CreateQuery("from LeavingReasonTypeForOSHEx").SetCacheable(true).List<LeavingReasonTypeForOSHEx>();
      row.T15_1 = list.First(ex => ex.Key == oshReason).Text;
      row.T15_3 = 0; row.T15_4 = 0; row.T15_5 = 0;
      
      // One specific LeavingReasonType is always counted under N8. For N8 it is added by the "or",
      // and every other reason excludes it with "!=".
      string q = String.Format(@"select so from StudentInOu so, LeaveOuOrder lo
                    where (so.OrderOut.OrderInfo.OrderDate between :bDate and :eDate) and 
                    so.OrderOut=lo and so.Ou.Id = :osh1OuId and {0}", 
                      oshReason == LeavingReasonTypeForOSH.N8 ?
                        "(lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason or lo.ReasonToPlace.LeavingReasonType = :reason)" :
                        "lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason and lo.ReasonToPlace.LeavingReasonType != :reason");

      var query = session.CreateQuery(q)
                          .SetParameter("bDate", lastStart)
                          .SetParameter("eDate", thisEnd)
                          .SetParameter("oshReason", oshReason)
                          .SetParameter("reason", LeavingReasonType.OtchislenieIzShkolyPodstavleniemPovtornogoBlank)
                          .SetParameter("osh1OuId", ou.Id);
      IList<StudentInOu> studInList = query.List<StudentInOu>();

      IList<StudentInOu> studentsList;
      // For institutions where IsBeginnerSchool() is true, leavers who also got a
      // move-to-fifth-class order in the same window are removed from the list.
      if (ou.IsBeginnerSchool()) {
        string b = @"select sto.Student from StudentToOrder sto, MoveToNextClassOrder mn
                        where
                        sto.Order.Id = mn.Id and
                        sto.Order.OrderInfo.OrderDate between :bDate and :eDate and
                        mn.NewClassType = :classType";
        var studentsWithoutMoveNextClassOrder = session.CreateQuery(b)
                          .SetParameter("classType", ClassType.FifthClass)
                          .SetParameter("bDate", lastStart)
                          .SetParameter("eDate", thisEnd);
        var studentsWithMoveNextClassOrder = studentsWithoutMoveNextClassOrder.List<Student>();
        // The filter relies on Student equality between the two query results.
        studentsList = studInList.Where(s => !studentsWithMoveNextClassOrder.Contains(s.Student)).ToList();
      } else {
        studentsList = studInList;
      }
      // Picks the grade from the class the student was in on the leaving order's date. If there
      // was none, it uses the class type closed by that order. Leavers from correction or
      // non-full-time classes are skipped in both paths.
      foreach (StudentInOu stOuLeaver in studentsList) {
        int num = 0;
        ClassType? classType = GetOutClassType(stOuLeaver.Student, stOuLeaver.OrderOut);
        SchoolClass sc = GetClass(stOuLeaver.Student, stOuLeaver.OrderOut.OrderInfo.OrderDate.Value);
        SchoolClass lastClass = stOuLeaver.LastClass;
        if (sc != null) {
          if (sc.CorrectionType != null || sc.EducationFormType != EducationFormType.FullTime) {
            continue;
          }
          num = (int)sc.ClassType;
        } else {
          // Without a class on that date, the flags are checked on the stored last class. A null
          // last class does not skip the student.
          if (lastClass != null && (lastClass.CorrectionType != null || lastClass.EducationFormType != EducationFormType.FullTime)) {
            continue;
          }
          if (classType != null) {
            num = (int)classType.Value;
          }
        }
        // num is the ClassType integer value: 1 to 4, 5 to 9 and 10 to 12 go to three columns.
        // Zero, or no class type found, counts in none.
        if (num >= 1 && num <= 4)
          row.T15_3 += 1;
        if (num >= 5 && num <= 9)
          row.T15_4 += 1;
        if (num >= 10 && num <= 12)
          row.T15_5 += 1;
      }
      return row;
    }

    /// <summary>
    /// All full-time StudentInClass rows of the institution that cover the report date. The query
    /// has no study-year condition, so the date alone limits the set.
    /// </summary>
    private IList<StudentInClass> GetStudentsInClassNow() {
      return
        session.CreateQuery(@"select sic
from StudentInClass as sic
where :now between sic.Period.BeginDate and sic.Period.EndDate and
sic.SchoolClass.StudyPlan.Ou.Id = :oucode and
sic.SchoolClass.EducationFormType=:educationFormType")
          .SetParameter("oucode", ou.Id)
          .SetParameter("now", ondate)
          .SetParameter("educationFormType", EducationFormType.FullTime)
          .List<StudentInClass>();
    }

    private IList<OuProperty> GetOsh1CharsInFolder(Ou o, OuPropertyFolder folderType, int require) {
      return GetOsh1CharsInFolderByInnerId(o, folderType);
    }

    /// <summary>
    /// Fills the report sections that come from stored institution properties. Some folders are
    /// copied as DTOs. Table 13 and table 14 are built from chosen properties, and the
    /// self-government rows are read from the institution passport. FillOuCharsT13 also sets
    /// OuCharsT10 and OuCharsT12 itself.
    /// </summary>
    private void FillCharacteristics() {
      data.OuCharsT16 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T16, 2));
      data.OuCharsT3 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T3, 2));
      data.OuCharsT4 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T4, 25));
      data.OuCharsT6 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T6, 5));
      data.OuCharsT8 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T8, 6));
      data.OuCharsT9 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T9, 1));
      data.OuCharsT13 = FillOuCharsT13();
      data.OuCharsT14 = MakeT14Chars(GetOsh1CharsInFolder(ou, OuPropertyFolder.Osh1_2009_T14, 7));
      data.SelfGovernment = new List<DtoOSH1T2Info>()
        {
          new DtoOSH1T2Info {Osh1T2Name = "Имеется ли в учреждении, реализующем программы общего образования, орган общественного самоуправления (да, нет)", Osh1T2DataString = GetUprInfo(), Osh1T2Lnum = "01"},
          new DtoOSH1T2Info {Osh1T2Name = "в том числе попечительский совет (да, нет)", Osh1T2DataString = GetPopSovet(), Osh1T2Lnum = "02" }
        };
    }

    /// <summary>
    /// Builds table 13 (buildings, equipment, catering, IT, safety) one labelled value at a time,
    /// using four local helpers. Each helper reads a stored property of this institution for
    /// thisYear and turns it into a display string. The method also fills OuCharsT10 and OuCharsT12
    /// with the same helpers.
    /// </summary>
    private IList<Osh1_2009_DtoOuProperty2> FillOuCharsT13() {
      // Returns "да" when any listed property holds exactly "да", otherwise "нет". All properties
      // are still queried after a match.
      Func1 funcYesFromTuple = (t, s) => {
                                 bool someYes = false;
                                 foreach (var p in t) {
                                   OuProperty prop = OuPropertyDao.GetForOuPropertyType(ou.Id, p, thisYear.Id);
                                   bool current = prop != null && !String.IsNullOrEmpty(prop.OuData) && prop.OuData == "да";
                                   someYes = someYes ? true : current;
                                 }
                                 return new Osh1_2009_DtoOuProperty2(someYes ? "да" : "нет", s);
                               };
      
      // Gated value: returns "0" when the gate property is missing, empty, or a yes/no "нет".
      // Otherwise it returns the second property's value, or "0" when that is missing or empty.
      Func2 funcYesIfPpcPresent = (ptWithApproved, ptNum, s) => {
                                    var approved = OuPropertyDao.GetForOuPropertyType(ou.Id, ptWithApproved, thisYear.Id);
                                    string yesIfPpcPresent;
                                    if (approved == null || String.IsNullOrEmpty(approved.OuData) ||
                                      (properties[ptWithApproved].DataType == OuPropertyTypeDataType.YesOrNo && approved.OuData == "нет")) {
                                      yesIfPpcPresent = "0";
                                    } else {
                                      OuProperty p = OuPropertyDao.GetForOuPropertyType(ou.Id, ptNum, thisYear.Id);
                                      yesIfPpcPresent = p != null && !String.IsNullOrEmpty(p.OuData) ? p.OuData : "0";
                                    }
                                    return new Osh1_2009_DtoOuProperty2(yesIfPpcPresent, s);
                                  };

      // Yes/no view of a value: "нет" when missing, empty or a yes/no "нет". Otherwise "да" when
      // the value is "да" or parses to an integer above 0, and "нет" for 0.
      Func3 funcYesIfValueGreaterZero = (pt, s) => {
                                        OuProperty approved = OuPropertyDao.GetForOuPropertyType(ou.Id, pt, thisYear.Id);
                                        string yesIfPpcPresent;
                                        if (approved == null || String.IsNullOrEmpty(approved.OuData) ||
                                          (properties[pt].DataType == OuPropertyTypeDataType.YesOrNo && approved.OuData == "нет")) {
                                          yesIfPpcPresent = "нет";
                                        } else {
                                          // A stored value that is neither "да" nor numeric makes
                                          // Int32.Parse throw.
                                          yesIfPpcPresent = approved.OuData == "да" || !String.IsNullOrEmpty(approved.OuData) && Int32.Parse(approved.OuData) > 0 ? "да" : "нет";
                                        }
                                        return new Osh1_2009_DtoOuProperty2(yesIfPpcPresent, s);
                                      };
      
      // Returns the stored value, or the default d when there is no property. A stored empty or
      // null value is passed through instead of the default. When f is not 1, the value is divided
      // by f with current-culture parsing and formatting. Example: 2500 with f = 1000 gives "2.5",
      // shown with the culture's separator.
      Func4 funcYesYoNoTech = (pt, s, d, f) => {
                                OuProperty approved = OuPropertyDao.GetForOuPropertyType(ou.Id, pt, thisYear.Id);
                                string techData = approved != null ? approved.OuData : d;
                                if(f != 1) {
                                  double res = Convert.ToDouble(techData);
                                  techData = (res / f).ToString();
                                }
                                return new Osh1_2009_DtoOuProperty2(techData, s);
                              };
      // Entries run in list order. Each helper call makes its own DAO queries as the list is
      // built.
      var chars = new List<Osh1_2009_DtoOuProperty2>
                 {
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_A, "Число зданий и сооружений", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_B, "Общая площадь всех помещений (м2)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_E, "Количество классных комнат (включая учебные кабинеты и лаборатории) (ед.)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_H, "Их площадь (м2)", "0", 1),
                   new Osh1_2009_DtoOuProperty2(GetCountWorkShops(OuPropertyType.OSH1_2009_13_3_J_2, OuPropertyType.OSH1_2009_13_3_K_2, OuPropertyType.OSH1_2009_13_3_L_2, OuPropertyType.OSH1_2009_13_3_M_2, OuPropertyType.OSH1_2009_13_3_O_2), "Количество мастерских (ед)"),
                   new Osh1_2009_DtoOuProperty2(GetPlacesWorkShops(OuPropertyType.OSH1_2009_13_3_J_3, OuPropertyType.OSH1_2009_13_3_K_3, OuPropertyType.OSH1_2009_13_3_L_3, OuPropertyType.OSH1_2009_13_3_M_3, OuPropertyType.OSH1_2009_13_3_O_3), "в них мест"),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_R, "Количество тракторов (для учебных целей) (ед.)", "0", 1),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_3_Z_2, "Имеет ли учреждение физкультурный зал (да,нет)"),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_Z_6, "Имеет ли учреждение плавательный бассейн (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_4_A, "", "нет", 1).Data == "да" || funcYesYoNoTech(OuPropertyType.OSH1_2009_13_3_Z, "", "нет", 1).Data == "да" ? new Osh1_2009_DtoOuProperty2("да", "Имеет ли учреждение актовый или лекционный зал (да, нет)") : new Osh1_2009_DtoOuProperty2("нет", "Имеет ли учреждение актовый или лекционный зал (да, нет)"),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_4_C, "Имеет ли учреждение музей (да, нет)", "нет", 1),
                   funcYesIfPpcPresent(OuPropertyType.OSH1_2009_13_4_F, OuPropertyType.OSH1_2009_13_4_G, "Размер учебно-опытного земельного участка в гектарах(при отсутствии участка поставить '0') (га)"),
                   funcYesIfPpcPresent(OuPropertyType.OSH1_2009_13_4_H, OuPropertyType.OSH1_2009_13_4_I, "Размер подсобного сельского хозяйства в гектарах (при отсутствии поставить '0') (га)"),
                   funcYesFromTuple(
                     new[] {
                              OuPropertyType.OSH1_2009_13_4_J_2,
                              OuPropertyType.OSH1_2009_13_4_J_3
                            },
                     "Имеется ли столовая или буфет с горячим питанием для обучающихся в общеобразовательном учреждении (да, нет)"
                     ),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_4_L, "в том числе в приспособленных помещениях"),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_4_K, "Количество посадочных мест в столовых, буфетах – всего (мест)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_4_L, "в том числе в приспособленных помещениях", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_5_D, "Численность обучающихся, пользующихся горячим питанием (чел.)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_6_C_09, "Численность обучающихся, имеющих льготное обеспечение горячим питанием (чел)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_4_M, 
                        "Количество книг в библиотеке (книжном фонде) (включая школьные учебники),брошюр, журналов (при отсутствии библиотеки поставить '0') (тыс ед)", "0", 1000),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_5_B, "в т. ч. школьных учебников (тыс ед)", "0", 1000),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_7_B, "Техническое состояние общеобразовательного учреждения: требует ли капитального ремонта (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_7_B1, "в них зданий (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_7_C, "находится ли в аварийном состоянии (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_7_C1, "в них зданий (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_11_A, "имеют все виды благоустройства (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_11_B, "Наличие: водопровода (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_11_C, "центрального отопления (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_11_D, "канализации (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_E, "Количество автомобилей для учебных целей (при отсутствии поставить 0)(ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_D_1, "Количество автотранспортных средств, предназначенных для перевозки учащихся (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_D_2, "в них пассажирских мест (мест)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_E_1, "Количество автотранспортных средств, предназначенных для хозяйственных нужд(при отсутствии поставить 0)(ед)", "0", 1),                   
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_F, "Количество кабинетов основ информатики и вычислительной техники(при отсутствии таких кабинетов поставить '0') (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_F_1, "в них рабочих мест с ЭВМ (мест)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_G, "Количество персональных ЭВМ (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_G_1, "из них:приобретенных за последний год", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_G_2, "используются в учебных целях", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_H, "Количество персональных ЭВМ в составе локальных вычислительных сетей(из стр.36) (ед)", "0", 1),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_10_I_6, "Подключено ли учреждение к сети Интернет (да, нет)"),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_10_I_2, "Тип подключения к сети Интернет:модем"),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_10_I_3, "выделенная линия"),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_10_I_4, "спутниковое"),
                   funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_10_I_5, "Скорость подключения к сети Интернет не менее 128 кбит/с (да, нет)"),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_I_6, "Количество персональных ЭВМ, подключенных к сети Интернет (из стр.36) (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_J, "Имеет ли учреждение адрес электронной почты (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_K, "Имеет ли учреждение собственный сайт в сети Интернет (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_K_1, "Имеет ли учреждение электронную библиотеку (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_P, "Имеет ли учреждение пожарную сигнализацию (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_P_1, "Имеет ли учреждение дымовые извещатели (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_P_2, "Имеет ли учреждение пожарные краны и рукава (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_P_3, "Количество огнетушителей (ед)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_P_4, "Количество сотрудников охраны (при остутствии поставить 0) (чел)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_S, "Имеет ли учреждение системы видеонаблюдения (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_10_U, "Имеет ли учреждение «тревожную кнопку» (да, нет)", "нет", 1)
                 };
      // OuCharsT10 is assigned here as a side effect rather than returned.
      data.OuCharsT10 =
       new List<Osh1_2009_DtoOuProperty2>
                 {
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_A, "Имеется ли в учреждении логопедический пункт (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_B, "Имеется ли в учреждении логопедический кабинет (да, нет)", "нет", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_D, "Численность обучающихся в учреждении, занимающихся в логопедическом пункте(чел)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_E, "Численность обучающихся в учреждении, занимающихся в логопедическом кабинете (чел)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_G, 
                                   "Численность обучающихся в учреждении, посещающих занятия в логопедических пунктах, организованных в других образовательных учреждениях (чел)", "0", 1),
                   funcYesYoNoTech(OuPropertyType.OSH1_2009_13_2_H, 
                                   "Численность обучающихся в учреждении, посещающих занятия в логопедических кабинетах, организованных в других образовательных учреждениях (чел)", "0", 1)
                 };

      data.OuCharsT12 =
       new List<Osh1_2009_DtoOuProperty2>
       {
         funcYesIfValueGreaterZero(OuPropertyType.OSH1_2009_13_9_B_1,
           "Предоставляет ли учреждение, реализующее программы общего образования, платные дополнительные образовательные услуги(да, нет)"
           ),
         funcYesYoNoTech(OuPropertyType.OSH1_2009_13_9_D, "Численность обучающихся данного учреждения, пользующихся платными дополнительными образовательными услугами (чел)", "0", 1)
       };

      return chars;
    }

    /// <summary>
    /// Converts each stored property into a DTO carrying its folder, type metadata, id, data and
    /// text.
    /// </summary>
    private IList<Osh1_2009_DtoOuProperty> ToDtoList(IList<OuProperty> list) {
      return list.Select(t => ToDto(t)).ToList();
    }

    /// <summary>
    /// Null properties become null entries. The metadata comes from the properties dictionary
    /// loaded in DoGenerate.
    /// </summary>
    private Osh1_2009_DtoOuProperty ToDto(OuProperty prop) {
      if (prop == null) {
        return null;
      }
      OuPropertyTypeEx ex = properties[prop.OuPropertyType];
      return new Osh1_2009_DtoOuProperty(ex.Folder, ex, ex.DataType, prop.Id, prop.OuData, ex.Text);
    }

    /// <summary>
    /// Builds table 14, the clubs, as six rows followed by a total row "7" and a row "8" for
    /// students in two or more clubs. Four maps send property types to the six slots, one map per
    /// column. The name and row number of a slot come only from the first map's property, so a slot
    /// without one has an empty name and number.
    /// </summary>
    private IList<DtoOSH1T14Info> MakeT14Chars(IList<OuProperty> characteristics) {
      var result = new List<DtoOSH1T14Info>();
      var names = new string[6];
      var numbers = new string[6];
      var students = new string[6];
      var kvants = new string[6];
      var days = new string[6];
      var girls = new string[6];
      var propTypes1 = new Dictionary<OuPropertyType, int>();
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_A, 0);
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_C, 1);
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_E, 2);
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_G, 3);
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_I, 4);
      propTypes1.Add(OuPropertyType.OSH1_2009_14_2_K, 5);
      var propTypes2 = new Dictionary<OuPropertyType, int>();
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_B, 0);
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_D, 1);
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_F, 2);
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_H, 3);
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_J, 4);
      propTypes2.Add(OuPropertyType.OSH1_2009_14_2_L, 5);
      var propTypes3 = new Dictionary<OuPropertyType, int>();
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_A, 0);
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_C, 1);
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_E, 2);
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_G, 3);
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_I, 4);
      propTypes3.Add(OuPropertyType.OSH1_2009_14_3_K, 5);
      var propTypes4 = new Dictionary<OuPropertyType, int>();
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_B, 0);
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_D, 1);
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_F, 2);
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_H, 3);
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_J, 4);
      propTypes4.Add(OuPropertyType.OSH1_2009_14_3_L, 5);

      // A property can match at most one of the four maps. Properties of other types in the folder
      // are ignored.
      foreach (OuProperty property in characteristics) {
        if (propTypes1.Keys.Contains(property.OuPropertyType)) {
          int idx = propTypes1[property.OuPropertyType];
          names[idx] = properties[property.OuPropertyType].Text;
          numbers[idx] = (idx + 1).ToString();
          students[idx] = property.OuData;
        }
        if (propTypes2.Keys.Contains(property.OuPropertyType)) {
          int idx = propTypes2[property.OuPropertyType];
          kvants[idx] = property.OuData;
        }
        if (propTypes3.Keys.Contains(property.OuPropertyType)) {
          int idx = propTypes3[property.OuPropertyType];
          days[idx] = property.OuData;
        }
        if (propTypes4.Keys.Contains(property.OuPropertyType)) {
          int idx = propTypes4[property.OuPropertyType];
          girls[idx] = property.OuData;
        }
      }
      int rkr = 0, vru = 0, krm = 0, vrm = 0;
      for (var i = 0; i <= 5; i++) {
        result.Add(new DtoOSH1T14Info { T14_1 = names[i], T14_2 = numbers[i], T14_3 = students[i], T14_4 = kvants[i], T14_5 = days[i], T14_6 = girls[i] });
        // Blank (missing or empty) cells are skipped in the totals. Non-numeric text throws.
        if (!String.IsNullOrEmpty(students[i])) {
          rkr += Int32.Parse(students[i]);
        }
        if (!String.IsNullOrEmpty(kvants[i])) {
          vru += Int32.Parse(kvants[i]);
        }
        if (!String.IsNullOrEmpty(days[i])) {
          krm += Int32.Parse(days[i]);
        }
        if (!String.IsNullOrEmpty(girls[i])) {
          vrm += Int32.Parse(girls[i]);
        }
      }
      // Row "8" prints "X" in the first two data columns. Its other two values come from two
      // separate properties, with "0" when they are missing or empty.
      result.Add(new DtoOSH1T14Info { T14_1 = "Всего (сумма строк 01-06)", T14_2 = "7", T14_3 = rkr.ToString(), T14_4 = vru.ToString(), T14_5 = krm.ToString(), T14_6 = vrm.ToString() });
      var rounp3 = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.OSH1_2009_14_3_M, thisYear.Id);
      string rkb = rounp3 != null && !String.IsNullOrEmpty(rounp3.OuData) ? rounp3.OuData : "0";
      var cuwp3 = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.OSH1_2009_14_3_N, thisYear.Id);
      string cuw = cuwp3 != null && !String.IsNullOrEmpty(cuwp3.OuData) ? cuwp3.OuData : "0";
      result.Add(new DtoOSH1T14Info { T14_1 = "из них занимаются в 2 и более кружках", T14_2 = "8", T14_3 = "X", T14_4 = "X", T14_5 = rkb, T14_6 = cuw });
      return result;
    }

    /// <summary>
    /// Classes of this institution and year taught in the given language, with no correction type
    /// and EducationFormType 0.
    /// </summary>
    private IList<SchoolClass> GetClassesByStudyLang(LanguageType studyLang) {
      return session.CreateQuery("from SchoolClass sc where sc.Language=:lang and sc.StudyPlan.StudyYear=:year and sc.StudyPlan.Ou.Id=:oucode and sc.CorrectionType is null and sc.EducationFormType=0")
        .SetParameter("lang", studyLang)
        .SetParameter("oucode", ou.Id)
        .SetParameter("year", thisYear)
        .List<SchoolClass>();
    }

    /// <summary>
    /// Lesson groups of the given subject in this institution and year, in full-time non-correction
    /// classes. Lessons of every type are returned, and FillT1 splits them by type.
    /// </summary>
    private IList<LessonsInGroup> GetGroupsBySubjectLang(long subjectLangId) {
      return session.CreateQuery(@"from LessonsInGroup lg
where lg.Lesson.Subject.Id = :sl and
lg.Group.SchoolClass.StudyPlan.StudyYear=:year and
lg.Group.SchoolClass.StudyPlan.Ou.Id=:oucode and
lg.Group.SchoolClass.CorrectionType is null and
lg.Group.SchoolClass.EducationFormType=:educationFormType")
        .SetParameter("sl", subjectLangId)
        .SetParameter("oucode", ou.Id)
        .SetParameter("year", thisYear)
        .SetParameter("educationFormType", EducationFormType.FullTime)
        .List<LessonsInGroup>();
    }

    /// <summary>
    /// The list order decides which two instruction languages FillT1 keeps.
    /// </summary>
    private IList<LanguageType> GetRFLangs() {
      IQueryable<LanguageType> lq = session.Linq<LanguageType>().RfOnly();
      return lq.ToList();
    }

    /// <summary>
    /// Every subject of the group, regardless of institution. FillT1 checks for actual lessons.
    /// </summary>
    private IList<Subject> GetSubjRFLangs() {
      return session.CreateQuery("from Subject sj where sj.GroupSubject = :param ")
        .SetParameter("param", GroupSubject.LanguagesOfRussianFederation)
        .List<Subject>();
    }

    /// <summary>
    /// Previous year by YearNumber - 1. It returns null when none exists, and UniqueResult fails if
    /// several years share that number.
    /// </summary>
    public StudyYear FindPreviousYear(StudyYear year) {
      return session.CreateQuery("from StudyYear y where y.YearNumber = :prev")
        .SetParameter("prev", year.YearNumber - 1).UniqueResult<StudyYear>();
    }

    /// <summary>
    /// Class type of the StudentInClass row closed by the given order. It returns null when there
    /// is no such row and throws KiasuoException when one order closed rows in several classes.
    /// </summary>
    private ClassType? GetOutClassType(Student student, BaseOrder orderOut) {
      var result = session.Linq<StudentInClass>()
               .Where(sic => sic.Student == student && sic.OrderOut == orderOut)
               .Select(sic => sic.ClassType).ToList();
      if (result.Count > 1) {
        throw new KiasuoException("Ученик " + student + " выбыл одним приказом из нескольких классов");
      }
      return result.Any() ? result.First() : (ClassType?)null;
    }

    /// <summary>
    /// Class of the student's StudentInClass row covering the date, ignoring rows with no class.
    /// UniqueResult fails if several rows match.
    /// </summary>
    private SchoolClass GetClass(Student student, DateTime date) {
      return session.CreateQuery(@"select sic.SchoolClass from StudentInClass sic where sic.Student=:st and " +
        ":now between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass is not null")
        .SetParameter("st", student)
        .SetParameter("now", date)
        .UniqueResult<SchoolClass>();
    }

    /// <summary>
    /// Counts how many of the five workshop properties hold exactly "да", giving a string from "0"
    /// to "5".
    /// </summary>
    private string GetCountWorkShops(OuPropertyType pt1, OuPropertyType pt2, OuPropertyType pt3, OuPropertyType pt4, OuPropertyType pt5) {
      int count = 0;

      var rcnAppr = OuPropertyDao.GetForOuPropertyType(ou.Id, pt1, thisYear.Id);
      var metalAppr = OuPropertyDao.GetForOuPropertyType(ou.Id, pt2, thisYear.Id);
      var elektroAppr = OuPropertyDao.GetForOuPropertyType(ou.Id, pt3, thisYear.Id);
      var shvAppr = OuPropertyDao.GetForOuPropertyType(ou.Id, pt4, thisYear.Id);
      var drvobrAppr = OuPropertyDao.GetForOuPropertyType(ou.Id, pt5, thisYear.Id);
      if (rcnAppr != null && rcnAppr.OuData == "да") {
        count++;
      }
      if (metalAppr != null && metalAppr.OuData == "да") {
        count++;
      }
      if (elektroAppr != null && elektroAppr.OuData == "да") {
        count++;
      }
      if (shvAppr != null && shvAppr.OuData == "да") {
        count++;
      }
      if (drvobrAppr != null && drvobrAppr.OuData == "да") {
        count++;
      }
      return count.ToString();
    }

    /// <summary>
    /// Sums the stored place counts of the five workshops. A missing property adds nothing, but a
    /// stored empty or non-numeric value makes Int32.Parse throw.
    /// </summary>
    private string GetPlacesWorkShops(OuPropertyType pt1, OuPropertyType pt2, OuPropertyType pt3, OuPropertyType pt4, OuPropertyType pt5) {
      int count = 0;

      var rcnApprVal = OuPropertyDao.GetForOuPropertyType(ou.Id, pt1, thisYear.Id);
      var metalApprVal = OuPropertyDao.GetForOuPropertyType(ou.Id, pt2, thisYear.Id);
      var elektroApprVal = OuPropertyDao.GetForOuPropertyType(ou.Id, pt3, thisYear.Id);
      var shvApprVal = OuPropertyDao.GetForOuPropertyType(ou.Id, pt4, thisYear.Id);
      var drvobrApprVal = OuPropertyDao.GetForOuPropertyType(ou.Id, pt5, thisYear.Id);
      if (rcnApprVal != null) {
        count += Int32.Parse(rcnApprVal.OuData);
      }
      if (metalApprVal != null) {
        count += Int32.Parse(metalApprVal.OuData);
      }
      if (elektroApprVal != null) {
        count += Int32.Parse(elektroApprVal.OuData);
      }
      if (shvApprVal != null) {
        count += Int32.Parse(shvApprVal.OuData);
      }
      if (drvobrApprVal != null) {
        count += Int32.Parse(drvobrApprVal.OuData);
      }
      return count.ToString();
    }

    /// <summary>
    /// "Да" when any passport control form is a ManagingBoard whose ControlType, trimmed, is not
    /// "-". Otherwise "Нет".
    /// </summary>
    private string GetUprInfo() {
      string res = "Нет";
      foreach (var t in ou.Passport.ControlForms.Values) {
        if (t.ControlType.Trim() != "-" && t.SelfGovernmentType == SelfGovernmentType.ManagingBoard) { res = "Да"; }
      }
      return res;
    }

    private string GetPopSovet() {
      string res = "Нет";
      if(ou.Passport.HasPopSovet) {
        res = "Да";
      }
      return res;
    }

    /// <summary>
    /// Alias of reportDate. It holds the default DateTime until Calculate sets the report date.
    /// </summary>
    private DateTime ondate {
      get {
        return reportDate;
      }
    }

    /// <summary>
    /// properties is loaded first because Calculate's FillCharacteristics and later tables index
    /// into it. Only the first institution in the list is reported, and an empty list fails at that
    /// index.
    /// </summary>
    protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date) {
      properties = DictionaryService.GetEnum<OuPropertyType, OuPropertyTypeEx>();
      DtoOSH1ReportSerializableData report = Calculate(ouList[0], year, date);
      return report;
    }
  }
}
