/*
 * Entity holding a store's name, filled by B_UserStoreTable.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 会员店铺
    /// </summary>
    public class M_UserStoreTable
    {
        public string StoreName { get; set; }
    }
}
