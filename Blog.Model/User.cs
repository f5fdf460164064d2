/*
 * Holds an account name and a password as two plain strings, exposed through get and set
 * properties that do no checks.
 */
using System;

namespace Blog.Model
{
    public class User
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public User()
        { }
        #region Model
        /// <summary>
        /// Both fields start as String.Empty, so a new User reads back empty strings rather than
        /// null until a caller assigns null.
        /// </summary>
        private string u_name = String.Empty;
        private string u_Pwd = String.Empty;
        /// <summary>
        /// 账号
        /// </summary>
        public string U_name
        {
            get { return u_name; }
            set { u_name = value; }
        }
        /// <summary>
        /// 设置密码
        /// </summary>
        public string U_Pwd
        {
            get { return u_Pwd; }
            set { u_Pwd = value; }
        }
        #endregion Model
    }
}
