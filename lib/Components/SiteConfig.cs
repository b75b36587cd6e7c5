using System.Configuration;

namespace EvreTix.Components
{
    /// <summary>
    /// 网站配置,取自 web.config 的 appSettings
    /// </summary>
    public static class SiteConfig
    {
        public static class SiteOption
        {
            /// <summary>
            /// 上传文件目录
            /// </summary>
            public static string UploadDir
            {
                get { return ConfigurationManager.AppSettings["UploadDir"]; }
            }
        }
    }
}
