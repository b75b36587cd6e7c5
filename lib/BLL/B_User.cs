/*
 * Looks up a member's UserName by UserID and wraps it in an entity.
 */
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 会员
    /// </summary>
    public class B_User
    {
        /// <summary>
        /// 没有该记录时返回空的实体
        /// </summary>
        public M_UserInfo GetUserByUserID(int UserID)
        {
            // A missing row or a NULL name leaves UserName null.
            return new M_UserInfo { UserName = DBHelper.ExecuteScalar("SELECT UserName FROM Users WHERE UserID=@p0", UserID) as string };
        }
    }
}
