/*
 * Builds four sidebar HTML fragments of table rows, all inside the constructor: categories with
 * their post counts, the five most-used tags, the six newest messages and the active links. Each
 * section runs one query through the shared helper, concatenates one row per record, encodes
 * values for their context and stores the result in a field. The read-only properties expose those
 * fields, so every new instance queries the database again.
 */
using System;
using System.Data;

namespace Blog.BLL
{
    public class review
    {
        /// <summary>
        /// Each fragment field stays null when its query returns no rows, because it is assigned
        /// only inside the row-count check.
        /// </summary>
        private string rhtmlfl;
        private string rhtmlbq;
        private string rhtmlly;
        private string rhtmllj;

        /// <summary>
        /// 返回分类
        /// </summary>
        public string Rhtmlfl
        {
            get { return rhtmlfl; }
        }
        /// <summary>
        /// 返回标签
        /// </summary>
        public string Rhtmlbq
        {
            get { return rhtmlbq; }
        }
        /// <summary>
        /// 返回留言
        /// </summary>
        public string Rhtmlly
        {
            get { return rhtmlly; }
        }
        /// <summary>
        /// 返回链接
        /// </summary>
        public string Rhtmllj
        {
            get { return rhtmllj; }
        }

        /// <summary>
        /// This helper is created by a field initializer, which runs before the constructor body,
        /// so it is ready for all four queries.
        /// </summary>
        Blog.DAL.DBHelperAcc acc = new Blog.DAL.DBHelperAcc();
        /// <summary>
        /// 构造数据
        /// </summary>
        public review()
        {

            #region 处理分类

            string fltsql = "select * from Category";
            string flhtml = "";
            DataTable fltable = acc.GetTable(fltsql);
            if (fltable.Rows.Count > 0)
            {
                foreach (DataRow fldr in fltable.Rows)
                {
                    // The URL-encoded name goes into the query string, while the link text uses a
                    // separately HTML-encoded copy.
                    string fmlb = System.Web.HttpUtility.UrlEncode(fldr["C_name"].ToString());
                    // Doubling single quotes keeps names like O'Neil inside the SQL literal as
                    // 'O''Neil'; this issues one count query per category.
                    string fmhsql = "select count(*) from user_log where Categories='" + fldr["C_name"].ToString().Replace("'", "''") + "'";
                    int count = acc.GetInt(fmhsql);
                    flhtml = flhtml + "<tr><td class='tdbarfont'><img src='skin/snake/css/Wings_In_The_Dawn/icon_comefrom.gif'alt='' /> <a href='search.aspx?cat=" + fmlb + "'>" + System.Web.HttpUtility.HtmlEncode(fldr["C_name"].ToString()) + "</a> (" + count + ")</td></tr>";
                }
                rhtmlfl = flhtml;
            }
            #endregion

            #region 处理标签

            // Only five rows are kept, ordered by T_count descending; the query does not fix the
            // order among ties.
            string bqsql = "select top 5 * from Tags order by T_count DESC";
            string bqhtml = "";
            DataTable bqtable = acc.GetTable(bqsql);
            if (bqtable.Rows.Count > 0)
            {
                foreach (DataRow bqdr in bqtable.Rows)
                {
                    string bqlb = System.Web.HttpUtility.UrlEncode(bqdr["T_name"].ToString());
                    bqhtml = bqhtml + "<tr><td class='tdbarfont'><img src='skin/snake/css/Wings_In_The_Dawn/icon_cttb.gif'alt='' /> <a href='search.aspx?tag=" + bqlb + "'>" + System.Web.HttpUtility.HtmlEncode(bqdr["T_name"].ToString()) + "</a> (" + System.Web.HttpUtility.HtmlEncode(bqdr["T_count"].ToString()) + ")</td></tr>";
                }
                rhtmlbq = bqhtml;
            }
            #endregion

            #region 处理留言

            // LogId > 0 limits the list to messages attached to a post, newest first.
            string lysql = "select top 6 * from message where LogId > 0 order by time desc";
            string lyhtml = "";
            DataTable lytable = acc.GetTable(lysql);
            if (lytable.Rows.Count > 0)
            {
                foreach (DataRow lydr in lytable.Rows)
                {
                    string lyid = lydr["ID"].ToString();
                    string lyname = lydr["M_name"].ToString();
                    string lycontent = lydr["M_content"].ToString();

                    // Truncation happens before HtmlEncode, so limits count raw characters: an
                    // 8-character name becomes its first 6 plus "..".
                    if (lyname.Length > 6)
                    {
                        lyname = lyname.Substring(0, 6) + "..";
                    }
                    if (lycontent.Length > 20)
                    {
                        lycontent = lycontent.Substring(0, 20) + "..";
                    }
                    lyhtml = lyhtml + "<tr><td class='tdbarfont'><img src='skin/snake/css/Wings_In_The_Dawn/icon_ctb.gif'alt='' /> <span class='tdnamefont'>" + System.Web.HttpUtility.HtmlEncode(lyname) + "</span> : <a href='content.aspx?ly=" + System.Web.HttpUtility.UrlEncode(lyid) + "'>" + System.Web.HttpUtility.HtmlEncode(lycontent) + "</a></td></tr>";
                }
                rhtmlly = lyhtml;
            }
            #endregion

            #region 处理链接

            // Only rows with state=1 are listed, newest first.
            string ljsql = "select * from Web_links where state=1 order by time desc";
            string ljhtml = "";
            DataTable ljtable = acc.GetTable(ljsql);

            if (ljtable.Rows.Count > 0)
            {
                foreach (DataRow ljdr in ljtable.Rows)
                {
                    ljhtml = ljhtml + "<tr><td class='tdbarfont'><img src='skin/snake/css/Wings_In_The_Dawn/icon_refresh.gif'alt='' /> <a href='http://" + System.Web.HttpUtility.HtmlAttributeEncode(ljdr["weburl"].ToString()) + "'>" + System.Web.HttpUtility.HtmlEncode(ljdr["url_name"].ToString()) + "</a> <span class='spanfont'>" + System.Web.HttpUtility.HtmlEncode(ljdr["Description"].ToString()) + "</span></td></tr>";
                }
                rhtmllj = ljhtml;
            }
            #endregion
        }
    }
}
