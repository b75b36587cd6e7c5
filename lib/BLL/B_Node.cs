using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 节点
    /// </summary>
    public class B_Node
    {
        /// <summary>
        /// 没有该记录时返回空的实体
        /// </summary>
        public M_Node GetNodeXML(int NodeID)
        {
            return new M_Node { ContentModel = DBHelper.ExecuteScalar("SELECT ContentModel FROM Nodes WHERE NodeID=@p0", NodeID) as string };
        }
    }
}
