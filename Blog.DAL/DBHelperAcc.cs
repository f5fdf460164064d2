/*
 * Wraps an OLE DB database for reading and writing DataTables through plain SQL text. The
 * connection string comes from configuration or from the caller, and any "/" or "~/" path right
 * after an "=" is turned into an absolute server path, so an HTTP request context must exist when
 * the object is built. GetTable stores its query and auto-increment column in the table's
 * ExtendedProperties, and Update and RowUpdated read them back to save changes and fill in new
 * identity values.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.OleDb;
using System.Web;

namespace Blog.DAL
{
public class DBHelperAcc
{
        string connStr = "";
        /// <summary> 
        /// 默认构造函数 
        /// </summary> 

public DBHelperAcc()
    {
        // Requires an "acc" entry in connectionStrings; without it the indexer gives null and
        // ToString throws.
        connStr = System.Configuration.ConfigurationManager.ConnectionStrings["acc"].ToString();
        connStr = getAbsolutePath(connStr);
    }
        /// <summary> 
        /// 构造函数
        /// </summary> 
        /// <param name="connectionString">Connection在web.config中的Key</param> 
public DBHelperAcc(string connectionString)
    {
        // A name that is not found in configuration is used as the connection string itself.
        if (System.Configuration.ConfigurationManager.ConnectionStrings[connectionString] == null)
             connStr= connectionString;
        else
             connStr= System.Configuration.ConfigurationManager.ConnectionStrings[connectionString].ConnectionString;
            // Runs after both branches, whatever the indentation suggests.
            connStr = getAbsolutePath(connStr);

       
    }
    /// <summary>
    /// 获取绝对路径的连接字符串
    /// </summary>
private string getAbsolutePath(string connStr)
{
    // "Data Source=~/App_Data/x.mdb" has no "=/", so this line leaves it alone; the next line
    // makes it "Data Source=" plus MapPath("~/") plus "App_Data/x.mdb".
    connStr=connStr.Replace("=/", "=" + HttpContext.Current.Server.MapPath("/"));
    connStr=connStr.Replace("=~/", "=" + HttpContext.Current.Server.MapPath("~/"));
    return connStr;
}
/// <summary>
/// 数据查询 返回dataTable
/// </summary>
/// <param name="sql">sql语句</param>
/// <returns>dataTable</returns>
public DataTable GetTable(string sql)
{
    OleDbConnection conn= new OleDbConnection(connStr);
    try { 
        OleDbCommand cmd = new OleDbCommand(sql, conn);
        OleDbDataAdapter da = new OleDbDataAdapter(cmd);  
        DataTable dt = new DataTable();
        // Key and auto-increment metadata go into dt only; the rows are filled into a second
        // table.
        da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
        da.FillSchema(dt, SchemaType.Mapped);
        DataTable dataTable = new DataTable();
        da.MissingSchemaAction = MissingSchemaAction.Add;
        da.Fill(dataTable);
        dataTable.TableName = dt.TableName;
        // Only the first auto-increment column is recorded, and only when a primary key exists.
        if (dt.PrimaryKey.Length > 0)
        {
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].AutoIncrement)
                {
                    string key = dt.Columns[i].ColumnName;
                    dataTable.ExtendedProperties["key"] = key;
                    dataTable.Columns[key].AutoIncrement = true;
                    break;
                }
            }
        }
        // Update reads this entry back, so a table not built by this method cannot be passed to
        // it.
        dataTable.ExtendedProperties.Add("sql", sql);
        return dataTable;
    }
    finally
    {
        if (conn != null) conn.Dispose();
    }
    
}
/// <summary>
/// 数据查询 获取第一行第一列的值
/// </summary>

public int GetInt(string sql)
    {
        using (OleDbConnection conn = new OleDbConnection(connStr))
        {
            conn.Open();
            OleDbCommand cmd= new OleDbCommand(sql, conn);
            // A query that returns no row gives null here and throws, and a value that is not an
            // integer makes int.Parse throw.
            int res= int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return res;

        }
    
    }
/// <summary>
/// 数据查询 返回受影响行数
/// </summary>
/// <param name="sql">sql语句</param>
public int Execute(string sql)

    { 
    using (OleDbConnection conn = new OleDbConnection(connStr))
        {
        conn.Open();
        OleDbCommand cmd = new OleDbCommand(sql, conn);
        int res= cmd.ExecuteNonQuery();
        conn.Close();
        return res;
    }  
          
    }
/// <summary>
/// 更新数据
/// </summary>
public void Update(DataTable dataTable)
{
        using (OleDbConnection conn = new OleDbConnection(connStr))
        {
            OleDbDataAdapter da = new OleDbDataAdapter(dataTable.ExtendedProperties["sql"].ToString(), conn);
            // The builder derives its insert, update and delete commands from the stored select.
            OleDbCommandBuilder builder = new OleDbCommandBuilder(da);
            da.RowUpdated += new OleDbRowUpdatedEventHandler(RowUpdated);
            da.Update(dataTable);
        }      
        
}
/// <summary>
/// 返回更新行后的自动增列id
/// </summary>
private void RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
{
        if (e.StatementType == StatementType.Insert && e.Row.Table.ExtendedProperties.ContainsKey("key"))
        {
                OleDbCommand cmd = e.Command.Connection.CreateCommand();
                string key = e.Row.Table.ExtendedProperties["key"].ToString();
                // Runs on the adapter's own connection, because @@identity reports the last
                // identity created on that connection.
                cmd.CommandText = "select @@identity";
                e.Row[key] = int.Parse(cmd.ExecuteScalar().ToString());
        }
}
/// <summary>
/// 替换特殊字符
/// </summary>
public string Csql(string sqlStr)
{
        // Doubling the quotes keeps a value inside a quoted literal, so it's becomes it''s.
        sqlStr = sqlStr.Replace("'", "''");
        sqlStr = sqlStr.Replace("\0", "");
        return sqlStr;
}
}
}
