/*
 * Start copies the pages, blog.sql and every DLL beside the tests into a new temporary folder,
 * hosts a Site there and builds the database from blog.sql. The returned Site is a proxy into the
 * new domain, since it derives from MarshalByRefObject, so each delegate passed to Run executes
 * there under a fresh HttpContext.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Blog.DAL;

// 测试用：把 Blog.Web 和测试程序集拷到临时目录，用 blog.sql 建新库，在 ASP.NET 应用程序域里运行测试代码。
public class Site : MarshalByRefObject
{
    // 测试类的 IClassFixture：每个测试类一个站点、一个库
    public class Fixture
    {
        public readonly Site Site = Start();
    }

    public static Site Start()
    {
        // Four folders up from the test binaries, so this depends on where the build puts them.
        string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Blog.Web");
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Path.Combine(dir, "App_Data"));
        Directory.CreateDirectory(Path.Combine(dir, "bin"));
        foreach (string f in new[] { "Web.config", "Default.aspx", "Login.aspx", "App_Data/blog.sql" })
            File.Copy(Path.Combine(from, f), Path.Combine(dir, f));
        foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            File.Copy(f, Path.Combine(dir, "bin", Path.GetFileName(f)));
        Site site = (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", dir);
        site.Run(CreateDatabase);
        return site;
        void CreateDatabase() { new DBHelperAcc().Execute(File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/blog.sql"))); }
    }

    // 在站点的应用程序域里以一个请求的身份运行 test（须是不捕获变量的静态方法或局部函数）
    public void Run(Action test)
    {
        // A new context on each call means that cookies written by one test never reach the next;
        // page output goes to a writer nobody reads.
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
        // Only the exception text, stack trace included, comes back across the domain, as the
        // message of a plain Exception.
        try { test(); }
        catch (Exception e) { throw new Exception(e.ToString()); }
    }

    // 经 DBHelperAcc.Update 把 rows 加进 table（在 Run 里调用）
    public static void Seed(string table, params object[][] rows)
    {
        DBHelperAcc acc = new DBHelperAcc();
        DataTable t = acc.GetTable("select * from " + table);
        foreach (object[] row in rows) t.Rows.Add(row);
        acc.Update(t);
    }

    public static string Render(string page)
    {
        StringWriter writer = new StringWriter();
        HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", writer));
        return writer.ToString();
    }
}
