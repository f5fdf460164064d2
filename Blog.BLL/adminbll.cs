/*
 * Checks an admin login by loading the user for the given name and comparing the stored password
 * exactly; only on a match does it set a cookie and return true.
 */
using System.Web;
using Blog.DAL;
using Blog.Model;

namespace Blog.BLL
{
    public static class adminbll
    {
        public static bool AdminLogin(string name, string password)
        {
            User employe = admindal.GetAdminUserByLoginName(name);
            //如果用户名不存在返回false
            if (employe == null)
            {
                return false;
            }
                //判断密码是否一致
            else if (employe.U_Pwd != password)
            {
                return false;
            }
                //成功返回true
            else
            {
                // The cookie holds the name from the loaded record, and HttpContext.Current must
                // be non-null here.
                HttpContext.Current.Response.Cookies.Add(new HttpCookie("name", employe.U_name));
                return true;
            }
        }

    }
}
