using System.Web.UI;

namespace EvreTix.Components
{
    /// <summary>
    /// 后台管理页的基类
    /// </summary>
    public class CustomerPageAction : Page
    {
    }
}
