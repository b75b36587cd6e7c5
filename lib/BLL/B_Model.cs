/*
 * Looks up a content model's ItemName by ModelID and wraps it in an entity.
 */
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class B_Model
    {
        /// <summary>
        /// 没有该记录时返回空的实体
        /// </summary>
        public M_ModelInfo GetModelById(int ModelID)
        {
            // A missing row and a NULL value both give null.
            return new M_ModelInfo { ItemName = DBHelper.ExecuteScalar("SELECT ItemName FROM Models WHERE ModelID=@p0", ModelID) as string };
        }
    }
}
