/*
 * Runs report generators against the region that EnumFormRegion builds and checks single cells of
 * their results. xUnit builds one region for this class and passes it to each test through the
 * constructor, so all tests read the same data. Every test goes through Run, which opens a fresh
 * database context, reloads the region's schools and the current study year in it, and hands them
 * to a generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using Contracts.DTO.Reports.D12;
using Contracts.DTO.Reports.D9;
using Contracts.DTO.Reports.D9.Table1A;
using Contracts.DTO.Reports.OSH1;
using Contracts.DTO.Reports.Rik76;
using Contracts.DTO.Reports.Xsd;
using Contracts.DTO.Reports2009.D4;
using Contracts.DTO.Reports2009.D8;
using Contracts.DTO.Reports2009.Rik76;
using Contracts.DTO.Reports2009.Sv1;
using Contracts.DTO.Reports.Rik83;
using Contracts.DTO.Reports2009.D12;
using Contracts.DTO.Reports2009.Osh1;
using Contracts.Services;
using DB.Reports.D12;
using DB.Reports2009.D12;
using DB.Reports2009.OSH1;
using DB.Reports.Rik83;
using DB.Reports.D9;
using DB.Reports.InvalidsList;
using DB.Reports.OSH1;
using DB.Reports.StudentTabel;
using DB.Reports2009.D4;
using DB.Reports2009.D8;
using DB.Services.Impl;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// IClassFixture gives every test of this class the same EnumFormRegion instance.
    /// </summary>
    public class EnumFormTests : IClassFixture<EnumFormRegion>
    {
        private readonly EnumFormRegion db;

        public EnumFormTests(EnumFormRegion db)
        {
            this.db = db;
        }

        [Fact]
        public void StudentTabelShowsTheClassAndTheOrderOfEachPupil()
        {
            // The tabel generator's context service gets its current date set to the fixed
            // database date before it runs.
            db.Container.Get<ContextService>().Now = SchoolDatabase.Date;
            var tabel = db.Container.Get<StudentTabelReportGenerator>();
            // The moved girl still shows class 5Б and an empty year result.
            var moved = Run((ous, year) => tabel.Generate(db.MovedPupil.Id, year.Id));
            Assert.Equal("5Б", moved.ClassText);
            Assert.Equal("", moved.YearResult);
            // The pupil taught at home gets 5* instead of the class name.
            Assert.Equal("5*", Run((ous, year) => tabel.Generate(db.HomePupil.Id, year.Id)).ClassText);
        }

        [Fact]
        public void SvOneCountsOnlyHomeStudyAsIndividual()
        {
            // The old and the 2009 Sv1 generators are each cast to their own result type.
            var old = Run((ous, year) => (SV1Data) db.Container.Get<DB.Reports.Sv1.Sv1ReportGenerator>().Generate(ous, year));
            var sv1 = Run((ous, year) => (DtoSv1Report) db.Container.Get<DB.Reports2009.Sv1.Sv1ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            // Both versions count zero individual pupils over table 3, although the region holds
            // one pupil with Individual study type.
            Assert.Equal(0, old.Table3.Lines.Sum(l => l.IndividualStudents));
            Assert.Equal(0, sv1.Table3.Lines.Sum(l => l.IndividualStudents));
        }

        [Fact]
        public void OshOneOldCountsTheHomePupilOnRowTwentyOne()
        {
            // Only the town school, first in Ous, is passed.
            var osh1 = Run((ous, year) => (OSH1ReportSerializableData) db.Container.Get<OSH1ReportGenerator>().Generate(new List<Ou> { ous[0] }, year));
            Assert.Equal(1, osh1.T4EnhData.T4_21);
            Assert.Equal(1, osh1.T15Data.Single(r => r.T15_2 == "09").T15_4);
            // The two Internet properties come back in the order they were saved.
            Assert.Equal(new[] { "да", "12" }, osh1.OuCharsT13.Where(p => p.Text.Contains("сети Интернет (")).Select(p => p.Data));
        }

        [Fact]
        public void RikSeventySixOldCountsShiftsAndHomeStudy()
        {
            var rik76 = Run((ous, year) => (Rik76SerializableData) db.Container.Get<DB.Reports.Rik76.Rik76ReportGenerator>().Generate(ous, year));
            // Rows of both tables are keyed by trimmed row number. ToDictionary throws if the two
            // tables share a number.
            var rows = rik76.Table1.Concat(rik76.Table1_4).ToDictionary(r => r.NumberOfRow.Trim());
            // Row 35 is checked across the town and village columns together.
            Assert.Equal(1, rows["35"].QuantityOfCityOu + rows["35"].QuantityOfvillageOu);
            Assert.Equal(1, rows["37"].QuantityOfCityOu);
            Assert.Equal(1, rows["39"].QuantityOfCityOu);
        }

        [Fact]
        public void RikSeventySixCountsHomeStudyAndVillageSchools()
        {
            var rik76 = Run((ous, year) => (DtoRik76Report) db.Container.Get<DB.Reports2009.Rik76.Rik76ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            // Row 24 of the lower part of table 12 totals 1. Row 19 of table 11 counts 1 in town
            // and 0 in village.
            Assert.Equal(1, rik76.Table12Bottom.Single(r => r.RowNum == "24").Itogo);
            Assert.Equal(1, rik76.Table11.Single(r => r.RowNum == "19").OuCity);
            Assert.Equal(0, rik76.Table11.Single(r => r.RowNum == "19").OuVillage);
        }

        [Fact]
        public void DFourCountsGeneralSchoolsInTheirColumn()
        {
            var d4 = Run((ous, year) => (DtoD4ReportData) db.Container.Get<D4Report2009Generator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(1, d4.Tables[0].Lines[0].CommonSchool);
            Assert.Equal(1, d4.Tables[1].Lines[0].CommonSchool);
            // The canteen row carries the 120 seats saved for the town school.
            Assert.Equal(120, d4.Tables[0].Lines.Single(l => l.Name.StartsWith("Количество посадочных")).CommonSchool);
        }

        [Fact]
        public void DNineLeavesTheCorrectionSchoolOutOfTheDaySchoolClasses()
        {
            var d9 = Run((ous, year) => (D9Data) db.Container.Get<D9ReportGenerator>().Generate(ous, year));
            var line40 = d9.Tables[1].Lines.Cast<D9Table1ALine>().Single(l => l.LineNumber == "40");
            Assert.Equal(0, line40.Class.Sum());
        }

        [Fact]
        public void DEightLeavesTheClassWithoutAProfileOut()
        {
            var d8 = Run((ous, year) => (DtoD8Report) db.Container.Get<D8ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            // Row 03 counts no pupil; rows 07 and 01 count one each.
            Assert.Equal(0, d8.Table6.Single(r => r.RowNum == "03").StudentsCount);
            Assert.Equal(1, d8.Table6.Single(r => r.RowNum == "07").StudentsCount);
            Assert.Equal(1, d8.Table6.Single(r => r.RowNum == "01").StudentsCount);
        }

        [Fact]
        public void OshOneCountsProfilesAndTheLeaver()
        {
            var osh1 = Run((ous, year) => (DtoOSH1ReportSerializableData) db.Container.Get<OSH1Report2009Generator>().Generate(new List<Ou> { ous[0] }, year, SchoolDatabase.Date));
            // Only the town school is passed. T18 row 03 is expected to be 0 and row 01 to be 1.
            Assert.Equal(0, osh1.T18Data.Single(r => r.T18_2 == "03").T18_3);
            Assert.Equal(1, osh1.T18Data.Single(r => r.T18_2 == "01").T18_3);
            Assert.Equal(1, osh1.T15Data.Single(r => r.T15_2 == "03").T15_4);
            Assert.Equal(1, osh1.T15Data.Single(r => r.T15_2 == "09").T15_4);
            // Row 7 of table 14 holds the club cells, expected as 5 and 0.
            var clubTotal = osh1.OuCharsT14.Single(r => r.T14_2 == "7");
            Assert.Equal(new[] { "5", "0" }, new[] { clubTotal.T14_3, clubTotal.T14_4 });
        }

        [Fact]
        public void RikEightyThreeCountsWorkersWithHigherAndSecondaryEducation()
        {
            var rik83 = Run((ous, year) => (Rik83Data) db.Container.Get<Rik83ReportGenerator>().Generate(ous, year));
            // Matched by the start of its title. The two librarians give 1 in each of columns 6, 8
            // and 9.
            var librarians = rik83.T1.Single(r => r.Title.StartsWith("библиотекарей"));
            Assert.Equal(1, librarians.Col6);
            Assert.Equal(1, librarians.Col8);
            Assert.Equal(1, librarians.Col9);
            // The row whose title starts with 'педагогические работники, имеющие' has 1 in column
            // 3.
            Assert.Equal(1, rik83.T1.Single(r => r.Title.StartsWith("педагогические работники, имеющие")).Col3);
        }

        [Fact]
        public void RikEightyThreeCountsTheDirectorAndTheDeputyOnTheirOwnRows()
        {
            var rik83 = Run((ous, year) => (Rik83Data) db.Container.Get<Rik83ReportGenerator>().Generate(ous, year));
            // These rows are matched by their full titles.
            Assert.Equal(1, rik83.T1.Single(r => r.Title == "Директоров средних").Col3);
            Assert.Equal(1, rik83.T1.Single(r => r.Title == "Заместителей директоров средних").Col3);
        }

        [Fact]
        public void InvalidsListGivesTheTextOfOrdinaryStudy()
        {
            var context = db.Container.Get<ContextService>();
            context.Now = SchoolDatabase.Date;
            // Both the date and the Center server type are set in the context before the list is
            // built.
            context.ServerType = ApplicationServerType.Center;
            // Calculate takes only the schools; the study year from Run is not used here.
            var list = Run((ous, year) => db.Container.Get<InvalidsListReportGenerator>().Calculate(ous));
            // The single invalid is the boy with the deviation; his study type reads as ordinary
            // study in the class.
            Assert.Equal("Обычное обучение в классе", list.Invalids.Single().StudyType);
        }

        [Fact]
        public void DTwelveCountsTheLeaverOnHisReasonRow()
        {
            var d12 = Run((ous, year) => (D12SerializableData) db.Container.Get<D12ReportGenerator>().Generate(ous, year));
            var d12New = Run((ous, year) => (DtoD12SerializableData) db.Container.Get<D12Report2009Generator>().Generate(ous, year, SchoolDatabase.Date));
            // The old table has 15 rows. Both versions put 1 on rows 03 and 09.
            Assert.Equal(15, d12.Table.Count);
            Assert.Equal(1, d12.Table.Single(r => r.D12_2 == "03").D12_4);
            Assert.Equal(1, d12New.Table.Single(r => r.D12_2 == "03").D12_4);
            Assert.Equal(1, d12.Table.Single(r => r.D12_2 == "09").D12_4);
            Assert.Equal(1, d12New.Table.Single(r => r.D12_2 == "09").D12_4);
        }

        /// <summary>
        /// Opens a database context, reloads each region school by id and the current study year
        /// inside it, and returns the generator's result before the context is disposed. Reloading
        /// hands the generator objects of the open context rather than those left from the
        /// fixture's own context.
        /// </summary>
        private T Run<T>(Func<IList<Ou>, StudyYear, T> generate)
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ous = db.Ous.Select(ou => db.Container.Get<IOuDao>().Get(ou.Id)).ToList();
                return generate(ous, db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id));
            }
        }
    }
}
