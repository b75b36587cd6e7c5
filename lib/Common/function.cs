/*
 * Page helpers: a message that ends the request, and an allow-list of client IPs for admin pages.
 */
using System.Configuration;
using System.Web;

namespace EvreTix.Common
{
    /// <summary>
    /// 页面公共操作
    /// </summary>
    public static class function
    {
        /// <summary>
        /// 输出错误信息并结束响应
        /// </summary>
        public static void WriteErrMsg(string msg)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Write(msg);
            // End stops the request, so code after a WriteErrMsg call does not run.
            response.End();
        }

        /// <summary>
        /// 后台访问规则:客户端地址不在 AdminAllowIP 设置中时拒绝访问
        /// </summary>
        public static void AccessRulo()
        {
            string allow = "," + ConfigurationManager.AppSettings["AdminAllowIP"] + ",";
            if (!allow.Contains("," + HttpContext.Current.Request.UserHostAddress + ","))
            {
                WriteErrMsg("您的IP地址不允许访问管理后台");
            }
        }
    }
}
