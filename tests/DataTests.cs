/*
 * Exercises DBHelperAcc against the class fixture's database, each test running inside the site's
 * application domain through Site.Run so that HttpContext.Current is set. GetTable must tag the
 * table with its key column and SQL, Update must write new and changed rows back and fill in their
 * IDs, Execute must return the affected row count and GetInt a scalar.
 */
using System.Data;
using Blog.DAL;
using Xunit;

public class DataTests : IClassFixture<Site.Fixture>
{
    readonly Site site;
    public DataTests(Site.Fixture fixture) { site = fixture.Site; }

    [Fact]
    public void UpdateInsertsAndSavesRowsThatGetTableReturns()
    {
        site.Run(Test);
        void Test()
        {
            DBHelperAcc acc = new DBHelperAcc();
            DataTable links = acc.GetTable("select * from Web_links");
            Assert.Equal("ID", links.ExtendedProperties["key"]);
            Assert.Equal("select * from Web_links", links.ExtendedProperties["sql"]);
            DataRow first = links.Rows.Add(null, "一", "a.com", "", 1);
            DataRow second = links.Rows.Add(null, "二", "b.com", "", 0);
            acc.Update(links);
            // IDs 1 and 2 hold only while no other test in this class adds to Web_links, because
            // the database lives as long as the fixture; integer columns come back as long.
            Assert.Equal(1L, first["ID"]);
            Assert.Equal(2L, second["ID"]);

            second["state"] = 1;
            acc.Update(links);
            DataTable saved = acc.GetTable("select * from Web_links order by ID");
            Assert.Equal(2, saved.Rows.Count);
            Assert.Equal("二", saved.Rows[1]["url_name"]);
            Assert.Equal(1L, saved.Rows[1]["state"]);
            Assert.True(saved.Columns["ID"].AutoIncrement);
        }
    }

    [Fact]
    public void ExecuteAndGetIntCountRows()
    {
        site.Run(Test);
        void Test()
        {
            DBHelperAcc acc = new DBHelperAcc("acc");
            Site.Seed("Tags", new object[] { null, "a", 1 }, new object[] { null, "b", 5 }, new object[] { null, "c", 9 });
            // Seeded counts are 1, 5 and 9: the update sets the last two to 0, leaving 1, 0, 0,
            // all three below 2.
            Assert.Equal(2, acc.Execute("update Tags set T_count = 0 where T_count > 2"));
            Assert.Equal(3, acc.GetInt("select count(*) from Tags where T_count < 2"));
        }
    }

    [Fact]
    public void CsqlDoublesQuotesAndDropsNul()
    {
        site.Run(Test);
        void Test()
        {
            Assert.Equal("it''s", new DBHelperAcc().Csql("it's\0"));
        }
    }
}
