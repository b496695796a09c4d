/*
 * Builds KLADR and street tables with WriteDbf and checks that IKladrDao imports them into a fresh
 * database and answers region, district, settlement and street lookups by name.
 */
using System.Linq;
using DB.Dao.Interfaces;
using Xunit;

namespace DB.Tests.Kladr
{
    public class KladrDaoTests
    {
        [Fact]
        public void ImportsRegionsDistrictsSettlementsAndStreetsFromKladrFiles()
        {
            // The fourth row repeats the third's code except for the last two digits, and only the
            // third is expected as a settlement; Московская, with a different leading code, is
            // expected to be absent from the regions.
            var kladr = DbfTableTests.WriteDbf(new[] { "CODE:13", "NAME:40", "SOCR:10" },
                new[] { "2400000000000", "Красноярский", "край" },
                new[] { "2400100000000", "Ачинский", "р-н" },
                new[] { "2400100000100", "Малый Улуй", "с" },
                new[] { "2400100000101", "Старое название", "с" },
                new[] { "5000000000000", "Московская", "обл" });
            // The street's code begins with the first 11 characters of Малый Улуй's code, and
            // GetStreets is expected to list it under that settlement.
            var streets = DbfTableTests.WriteDbf(new[] { "CODE:17", "NAME:40", "SOCR:10", "INDEX:6" },
                new[] { "24001000001000100", "Лесная", "ул", "662170" });

            using (var container = new Container(ContainerTests.NewDatabaseFile()))
            {
                var dao = container.Get<IKladrDao>();
                dao.UpdateKladr(kladr, streets);

                Assert.Equal(new[] { "Красноярский" }, dao.GetRegions().Select(r => r.Text));
                Assert.Equal(new[] { "Ачинский" }, dao.GetDistricts("Красноярский").Select(d => d.Text));
                Assert.Equal(new[] { "Малый Улуй" }, dao.GetSettlements("Красноярский", "Ачинский").Select(s => s.Text));
                var street = dao.GetStreets("Красноярский", "Ачинский", "Малый Улуй").Single();
                Assert.Equal("Лесная", street.Text);
                Assert.Equal("662170", street.PostIndex);
            }
        }

        [Fact]
        public void ALookupAfterAReimportReadsTheNewData()
        {
            using (var container = new Container(ContainerTests.NewDatabaseFile()))
            {
                var dao = container.Get<IKladrDao>();
                foreach (var region in new[] { "Красноярский", "Енисейский" })
                {
                    var kladr = DbfTableTests.WriteDbf(new[] { "CODE:13", "NAME:40", "SOCR:10" }, new[] { "2400000000000", region, "край" });
                    // A streets file with no records, since only regions are checked here.
                    var streets = DbfTableTests.WriteDbf(new[] { "CODE:17", "NAME:40", "SOCR:10", "INDEX:6" });
                    // A second import through the same dao must change what the lookups return,
                    // not leave the first import's names in place.
                    dao.UpdateKladr(kladr, streets);

                    Assert.Equal(new[] { region }, dao.GetRegions().Select(r => r.Text));
                }
            }
        }
    }
}
