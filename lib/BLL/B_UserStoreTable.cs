/*
 * Reads the StoreName of the UserStores row for a UserID into an entity.
 */
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 会员店铺
    /// </summary>
    public class B_UserStoreTable
    {
        /// <summary>
        /// 没有该记录时返回空的实体
        /// </summary>
        public M_UserStoreTable GetStoreTableByUserID(int UserID)
        {
            // A missing row or a NULL name leaves StoreName null.
            return new M_UserStoreTable { StoreName = DBHelper.ExecuteScalar("SELECT StoreName FROM UserStores WHERE UserID=@p0", UserID) as string };
        }
    }
}
