using System.Data;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 内容
    /// </summary>
    public class B_Content
    {
        /// <summary>
        /// 按 where 子句取第一条内容,没有时为 null。子句中 SQL Server 写法的 [_] 换成 PostgreSQL 的 \_
        /// </summary>
        public M_CommonData SelReturnModel(string where)
        {
            DataTable dt = DBHelper.ExecuteTable("SELECT Title FROM Contents " + where.Replace("[_]", "\\_") + " ORDER BY GeneralID");
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            return new M_CommonData { Title = dt.Rows[0]["Title"].ToString() };
        }

        /// <summary>
        /// 发布人的商城内容的 GeneralID,没有时为 ""
        /// </summary>
        public string GetGeneralID(string inputer)
        {
            object id = DBHelper.ExecuteScalar("SELECT GeneralID FROM Contents WHERE Inputer=@p0 AND TableName LIKE '%ZL\\_Store\\_%' ORDER BY GeneralID", inputer);
            return id == null ? "" : id.ToString();
        }
    }
}
