/*
 * Seeds the sidebar tables, renders Default.aspx and checks its category, tag, message and link
 * lists, then checks that adminbll.AdminLogin accepts only a matching name and password and sets a
 * name cookie. All tests in the class share one database, so seeded rows add to whatever other
 * tests left.
 */
using System;
using System.Web;
using Blog.BLL;
using Blog.DAL;
using Blog.Model;
using Xunit;

public class SiteTests : IClassFixture<Site.Fixture>
{
    readonly Site site;
    public SiteTests(Site.Fixture fixture) { site = fixture.Site; }

    [Fact]
    public void DefaultPageShowsSidebar()
    {
        site.Run(Test);
        void Test()
        {
            Site.Seed("Category", new object[] { null, "技术" }, new object[] { null, "a<b" }, new object[] { null, "空" });
            Site.Seed("user_log", new object[] { null, "技术" }, new object[] { null, "技术" }, new object[] { null, "a<b" });
            Site.Seed("Tags", new object[] { null, "t1", 3 }, new object[] { null, "t2", 9 }, new object[] { null, "t3", 1 },
                new object[] { null, "t4", 5 }, new object[] { null, "t5", 7 }, new object[] { null, "t6", 2 });
            Site.Seed("message", new object[] { null, 1, "abcdefgh", "12345678901234567890123", new DateTime(2026, 1, 2) },
                new object[] { null, 0, "hidden", "x", new DateTime(2026, 1, 3) }, new object[] { null, 2, "bob", "hi", new DateTime(2026, 1, 1) });
            Site.Seed("Web_links", new object[] { null, "L1", "a.com", "d1", 1, new DateTime(2026, 1, 1) },
                new object[] { null, "L2", "b.com", "d2", 0, new DateTime(2026, 1, 2) }, new object[] { null, "L3", "c.com", "d3", 1, new DateTime(2026, 1, 3) });

            string page = Site.Render("Default.aspx");
            // user_log rows refer to categories by name: 技术 twice, a<b once and 空 never, and the
            // name is HTML-encoded.
            Assert.Contains(">技术</a> (2)", page);
            Assert.Contains(">a&lt;b</a> (1)", page);
            Assert.Contains(">空</a> (0)", page);
            // Tags are expected in descending count, five only: 9, 7, 5, 3, 2, so t3 with count 1
            // is left out.
            Assert.Matches(">t2</a> \\(9\\).*>t5</a> \\(7\\).*>t4</a> \\(5\\).*>t1</a> \\(3\\).*>t6</a> \\(2\\)", page);
            Assert.DoesNotContain(">t3<", page);
            // The state-0 message is hidden and message 1 comes before message 3; "abcdefgh" shows
            // as its first six characters plus "..", the 23-character text as its first twenty
            // plus "..", while "bob" and "hi" stay whole.
            Assert.Matches(">abcdef..</span> : <a href='content.aspx\\?ly=1'>12345678901234567890..</a>.*>bob</span> : <a href='content.aspx\\?ly=3'>hi</a>", page);
            Assert.DoesNotContain("hidden", page);
            // Only links with state 1 appear, L3 listed before L1, and L2 with state 0 is hidden.
            Assert.Matches("<a href='http://c.com'>L3</a> <span class='spanfont'>d3</span>.*>L1</a>", page);
            Assert.DoesNotContain("L2", page);
        }
    }

    [Fact]
    public void AdminLoginSetsNameCookie()
    {
        site.Run(Test);
        void Test()
        {
            Site.Seed("users", new object[] { null, "admin", "secret" }, new object[] { null, "guest", "guest" });
            Assert.True(adminbll.AdminLogin("admin", "secret"));
            Assert.Equal("admin", HttpContext.Current.Response.Cookies.Get("name").Value);

            // 两个请求各取各的管理员，后取的不改动先取的
            User admin = admindal.GetAdminUserByLoginName("admin");
            Assert.Equal("guest", admindal.GetAdminUserByLoginName("guest").U_Pwd);
            Assert.Equal("secret", admin.U_Pwd);
        }
    }

    [Fact]
    public void AdminLoginRefusesWrongNameOrPassword()
    {
        site.Run(Test);
        void Test()
        {
            Site.Seed("users", new object[] { null, "root", "secret" });
            // The password must match in case as well: "Secret" is refused for "secret".
            Assert.False(adminbll.AdminLogin("root", "Secret"));
            Assert.False(adminbll.AdminLogin("nobody", "secret"));
            Assert.False(adminbll.AdminLogin("", ""));
            // No failed attempt writes a cookie; the collection starts empty because Run gives
            // each test a new context.
            Assert.Empty(HttpContext.Current.Response.Cookies);
        }
    }
}
