/*
 * Builds the seeded database that the job test classes take as an xUnit class fixture, so one
 * instance is created per test class and shared by that class's tests. All seed rows are saved
 * inside one database context opened through IOuDao, parents before children: servers, role and
 * key, language, school, study years, plan, class, order, and then the pupils with their
 * placements. The saved entities stay reachable through the properties, which the tests use for
 * ids and as parents of their own rows. Dispose releases the Container.
 */
using System;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;

namespace DB.Tests
{
    /// <summary>
    /// One seeded database for the job tests: a central, a regional and a school server (the
    /// school's is the database owner), the default admin role, a city school with its passport,
    /// the 2009 and 2010 study years, a plan, the class 5А and two pupils enrolled in it by one
    /// order.
    /// </summary>
    public class SchoolDatabase : IDisposable
    {
        /// <summary>
        /// Reference date of the tests: 2010-10-01 lies inside the 2010 study year (2010-09-01 to
        /// 2011-08-31), so the placements seeded below are open on it.
        /// </summary>
        public static readonly DateTime Date = new DateTime(2010, 10, 1);

        public SchoolDatabase()
        {
            Container = new Container(ContainerTests.NewDatabaseFile());
            // The 2010 study year. The same Period is used for the class and for both pupils'
            // placements, so all of them run from 2010-09-01 to 2011-08-31.
            var year = new Period(new DateTime(2010, 9, 1), new DateTime(2011, 8, 31));
            using (Container.Get<IOuDao>().InitializeDbContext())
            {
                var servers = Container.Get<IApplicationServerDao>();
                // The servers form a chain by Parent: central, then region, then school.
                // SchoolJobTests and SecurityJobTests hang their own regions and schools on these.
                var center = new CentralAppServer { Code = "C", Name = "Центр" };
                servers.Save(center);
                Region = new RegionAppServer { Code = "R", Name = "Район", Parent = center };
                servers.Save(Region);
                School = new SchoolAppServer { Code = "S", Name = "Школа", Parent = Region };
                servers.Save(School);
                // This role is marked default and has no server. SecurityJobTests finds it in the
                // role list of a server that was given no admin role of its own.
                Container.Get<IRoleDao>().Save(new Role { Name = DtoUser.AdminRoleName, IsDefault = true });
                // The key is bound to the school server. SecurityJobTests expects that server as
                // the database owner, and ServiceJobTests reads this key as the owner's key.
                Container.Get<ISecurityKeyDao>().Save(new SecurityKey { AppServer = School, PublicKey = "pub", PrivateKey = "priv" });

                var russian = new LanguageType { Text = "Русский", InnerId = 1 };
                Container.SessionFactory.GetCurrentSession().Save(russian);
                var passport = new OuPassport { OuClass = OuClass.СommonEducation, OuSubclass = OuSubclass.Complete, SettlementType = SettlementType.Town };
                // The school hangs on the school server, under Район. The region lists in
                // SchoolJobTests and SecurityJobTests count it under that region.
                Ou = new Ou { OuName = "Средняя школа № 1", OuShortName = "СОШ 1", KiasuoCode = "001", IsActive = true,
                              ApplicationServer = School, Passport = passport };
                Container.Get<IOuDao>().Save(Ou);
                // PreviousYear serves the tests of values carried over from the year before and of
                // properties that exist in one year only.
                PreviousYear = new StudyYear { YearNumber = 2009, Period = new Period(new DateTime(2009, 9, 1), new DateTime(2010, 8, 31)) };
                Container.Get<IStudyYearDao>().Save(PreviousYear);
                StudyYear = new StudyYear { YearNumber = 2010, Period = year };
                Container.Get<IStudyYearDao>().Save(StudyYear);
                var plan = new StudyPlan { Ou = Ou, StudyYear = StudyYear };
                Container.Get<IStudyPlanDao>().Save(plan);
                SchoolClass = new SchoolClass { StudyPlan = plan, Language = russian, ClassType = ClassType._5, Letter = "А", Period = year };
                Container.Get<ISchoolClassDao>().Save(SchoolClass);
                var enter = new EnterNewOrder { OrderInfo = new OrderInfo { Number = "1", OrderDate = year.BeginDate, OrderType = OrderType.EnterOldOrder, Ou = Ou, StudyYear = StudyYear } };
                Container.Get<IOrderDao>().Save(enter);
                // Each pupil gets the same rows: the Student, its link to the enter order, a
                // placement in the school and a placement in 5А. Both placements come from that
                // order and are open for the whole study year.
                foreach (var fio in new[] { new Fio("Петров", "Пётр", "Петрович"), new Fio("Иванова", "Анна", "Ивановна") })
                {
                    // Sex follows the given name (Анна gives Female). Both pupils share the birth
                    // date 1999-03-01, which PupilJobTests searches by.
                    var student = new Student { NativeLanguage = russian, OuId = Ou.Id, Person = new Person(fio) { Sex = fio.Name == "Анна" ? Sex.Female : Sex.Male, BirthDate = new DateTime(1999, 3, 1) } };
                    Container.Get<IStudentDao>().Save(student);
                    Container.Get<IStudentToOrderDao>().Save(new StudentToOrder { Order = enter, Student = student });
                    Container.Get<IStudentInOuDao>().Save(new StudentInOu { OrderIn = enter, Student = student, Ou = Ou, Period = year, FirstClass = SchoolClass, LastClass = SchoolClass });
                    Container.Get<IStudentInClassDao>().Save(new StudentInClass
                        { OrderIn = enter, Student = student, SchoolClass = SchoolClass, Period = year, ClassType = ClassType._5 });
                }
            }
        }

        public Container Container { get; private set; }
        public RegionAppServer Region { get; private set; }
        public SchoolAppServer School { get; private set; }
        public StudyYear PreviousYear { get; private set; }
        public Ou Ou { get; private set; }
        public StudyYear StudyYear { get; private set; }
        public SchoolClass SchoolClass { get; private set; }

        public void Dispose()
        {
            Container.Dispose();
        }
    }
}
