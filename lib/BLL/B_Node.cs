using System.Data;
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

        /// <summary>
        /// 全部节点的 NodeID 与 NodeName
        /// </summary>
        public DataTable GetNodeList()
        {
            return DBHelper.ExecuteTable("SELECT NodeID, NodeName FROM Nodes ORDER BY NodeID");
        }
    }
}
