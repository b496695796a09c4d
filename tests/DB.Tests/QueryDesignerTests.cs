/*
 * Checks that the query DAO runs text queries written with Russian entity and property names (ОУ,
 * Название) next to Latin ones, and returns each result as a DataTable. The three queries cover a
 * single line, a query split over line breaks with a where clause, and a SQL function call. All
 * run inside one db context opened through the OU DAO, and each expects exactly one school row,
 * with code '001'.
 */
using System.Data;
using System.Linq;
using DB.Dao.Interfaces;
using Xunit;

namespace DB.Tests
{
    public class QueryDesignerTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public QueryDesignerTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void RunsAQueryWrittenWithTheDesignersRussianNames()
        {
            DataTable table, multiLine, function;
            // The tables are read after the context is disposed; a DataTable holds its rows in
            // memory, so the assertions need no open session.
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                table = db.Container.Get<IQueryDao>().StartQuery("select o.Название, o.KiasuoCode from ОУ o");
                multiLine = db.Container.Get<IQueryDao>().StartQuery("select o.Название,\n       o.KiasuoCode from ОУ o\nwhere o.KiasuoCode = '001'");
                function = db.Container.Get<IQueryDao>().StartQuery("select concat(o.KiasuoCode, '-') from ОУ o");
            }

            Assert.Equal(2, table.Columns.Count);
            Assert.Equal(new object[] { "Средняя школа № 1", "001" }, table.Rows.Cast<DataRow>().Single().ItemArray);
            Assert.Equal(new object[] { "Средняя школа № 1", "001" }, multiLine.Rows.Cast<DataRow>().Single().ItemArray);
            // concat joins the code '001' and '-' into the single column value "001-".
            Assert.Equal(new object[] { "001-" }, function.Rows.Cast<DataRow>().Single().ItemArray);
        }
    }
}
