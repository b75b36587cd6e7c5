/*
 * Gates admin pages on two cookies: AdminName selects the Admins row, and AdminToken must equal
 * that row's LoginToken, or the browser is turned away. Permissions is a comma-separated list of
 * codes, and a code is matched only as a whole entry.
 */
using System.Data;
using System.Web;
using EvreTix.Common;

namespace EvreTix.BLL
{
    /// <summary>
    /// 管理员:登录时留下 AdminName 与 AdminToken 两个 cookie,Admins 表保存每个管理员最近一次登录的令牌
    /// </summary>
    public class B_Admin
    {
        /// <summary>
        /// 按 AdminName cookie 取登录的管理员,没有时为 null
        /// </summary>
        private DataRow GetLoginAdmin()
        {
            HttpCookie name = HttpContext.Current.Request.Cookies["AdminName"];
            if (name == null)
            {
                return null;
            }
            DataTable dt = DBHelper.ExecuteTable("SELECT LoginToken, Permissions FROM Admins WHERE AdminName=@p0", name.Value);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// 未登录,或帐号已在别处登录(令牌与最近一次登录的不同)时输出提示并结束响应
        /// </summary>
        public void CheckMulitLogin()
        {
            DataRow admin = GetLoginAdmin();
            if (admin == null)
            {
                // WriteErrMsg ends the response, so the token comparison below is never reached
                // with a null admin.
                function.WriteErrMsg("请先登录");
            }
            HttpCookie token = HttpContext.Current.Request.Cookies["AdminToken"];
            if (token == null || token.Value != admin["LoginToken"].ToString())
            {
                function.WriteErrMsg("您的帐号已在别处登录,请重新登录");
            }
        }

        /// <summary>
        /// 登录的管理员的权限列表是否含有该权限码
        /// </summary>
        public bool ChkPermissions(string code)
        {
            DataRow admin = GetLoginAdmin();
            // Commas on both sides force a whole-code match: Permissions "A,StoreStyleAdd" becomes
            // ",A,StoreStyleAdd,", which contains ",StoreStyleAdd," but not ",Store,".
            return admin != null && ("," + admin["Permissions"] + ",").Contains("," + code + ",");
        }
    }
}
