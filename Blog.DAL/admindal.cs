/*
 * Finds the users row that matches a login name and returns its name and password as a User, or
 * null when no row matches.
 */
using System.Data;
using System.Data.OleDb;
using Blog.Model;

namespace Blog.DAL
{
    public static class admindal
    {
        /// <summary>
        /// One helper is shared by all calls and reads the "acc" connection string.
        /// </summary>
        static DBHelperAcc acc = new DBHelperAcc();

        public static User GetAdminUserByLoginName(string name)
        {
            string sql = "select * from users where U_name = '" + (name == null ? null : acc.Csql(name)) + "'";
            DataTable dt = acc.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                User user = new User();
                user.U_name = dt.Rows[0]["U_name"].ToString();
                user.U_Pwd = dt.Rows[0]["U_Pwd"].ToString();
                return user;
            }
            else
            {
                return null;
            }
        }
    }
}
