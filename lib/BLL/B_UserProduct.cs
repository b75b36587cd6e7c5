/*
 * Lists and changes Products rows through DBHelper. Every list method passes a parameterised WHERE
 * clause to Select, which always orders by ID. Batch changes look up a statement in SetSql by
 * operation code and apply it to a parsed list of IDs.
 */
using System;
using System.Data;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 商店商品
    /// </summary>
    public class B_UserProduct
    {
        /// <summary>
        /// 批量操作码 1 到 11:开始销售、热卖、精品、新品、删除、停止销售、取消热卖、取消精品、取消新品、审核、取消审核
        /// </summary>
        private static readonly string[] SetSql = { null, "UPDATE Products SET Sales=1", "UPDATE Products SET IsHot=1", "UPDATE Products SET IsBest=1", "UPDATE Products SET IsNew=1", "DELETE FROM Products", "UPDATE Products SET Sales=0", "UPDATE Products SET IsHot=0", "UPDATE Products SET IsBest=0", "UPDATE Products SET IsNew=0", "UPDATE Products SET IsTrue=1", "UPDATE Products SET IsTrue=0" };

        private DataTable Select(string where, params object[] args)
        {
            return DBHelper.ExecuteTable("SELECT * FROM Products WHERE " + where + " ORDER BY ID", args);
        }

        public DataTable GetProductAll()
        {
            // "true" makes the query WHERE true, returning every product in any node.
            return Select("true");
        }

        public DataTable GetUserProductAll(int NodeID)
        {
            return Select("NodeID=@p0", NodeID);
        }

        public DataTable ProductSalesare(int sales, int NodeID)
        {
            return Select("Sales=@p0 AND NodeID=@p1", sales, NodeID);
        }

        public DataTable ProductNotsale(int NodeID)
        {
            return Select("Sales=0 AND NodeID=@p0", NodeID);
        }

        /// <summary>
        /// 普通销售:既非团购(1)也非竞拍(2)
        /// </summary>
        public DataTable Normalsales(int NodeID)
        {
            // A NULL ProductType fails both NOT IN and IN, so such rows appear in neither this
            // list nor Special.
            return Select("ProductType NOT IN (1, 2) AND NodeID=@p0", NodeID);
        }

        /// <summary>
        /// 团购或竞拍
        /// </summary>
        public DataTable Special(int NodeID)
        {
            return Select("ProductType IN (1, 2) AND NodeID=@p0", NodeID);
        }

        public DataTable ProductSold(int sold, int NodeID)
        {
            return Select("Sold>@p0 AND NodeID=@p1", sold, NodeID);
        }

        public DataTable Productsoldout(int stock, int NodeID)
        {
            // The comparison is inclusive: stock 0 lists products whose Stock is 0 or below.
            return Select("Stock<=@p0 AND NodeID=@p1", stock, NodeID);
        }

        public DataTable ProductNew(int isnew, int NodeID)
        {
            return Select("IsNew>@p0 AND NodeID=@p1", isnew, NodeID);
        }

        public DataTable ProductFine(int isbest, int NodeID)
        {
            return Select("IsBest>@p0 AND NodeID=@p1", isbest, NodeID);
        }

        public DataTable ProductPreset(int NodeID)
        {
            return Select("Preset=1 AND NodeID=@p0", NodeID);
        }

        /// <summary>
        /// 库存报警:库存不高于报警下限
        /// </summary>
        public DataTable ProductAlarm(int NodeID)
        {
            // Compares two columns of the same row: Stock 3 with StockDown 5 is listed, and Stock
            // 6 with StockDown 5 is not.
            return Select("Stock<=StockDown AND NodeID=@p0", NodeID);
        }

        /// <summary>
        /// 本节点及其子节点的商品
        /// </summary>
        public DataTable ProductCategory(int NodeID)
        {
            // The single @p0 value is used twice; only direct children are included, not deeper
            // descendants.
            return Select("(NodeID=@p0 OR NodeID IN (SELECT NodeID FROM Nodes WHERE ParentID=@p0))", NodeID);
        }

        public DataTable ProductWholesale(int NodeID)
        {
            return Select("Wholesale=1 AND NodeID=@p0", NodeID);
        }

        /// <summary>
        /// 在本节点中按列搜索:1 商品名称,2 商品简介,3 品牌,其他值搜索商品名称
        /// </summary>
        public DataTable ProductSearch(int type, string key, int NodeID)
        {
            string column = type == 2 ? "Proinfo" : type == 3 ? "Brand" : "ProductName";
            // strpos finds a case-sensitive substring; an empty key matches every non-NULL value,
            // and a NULL column never matches.
            return Select("strpos(" + column + ", @p0) > 0 AND NodeID=@p1", key, NodeID);
        }

        /// <summary>
        /// 没有该商品时返回空的实体(ID 为 0)
        /// </summary>
        public M_UserProduct GetproductByid(int ID)
        {
            DataTable dt = Select("ID=@p0", ID);
            M_UserProduct model = new M_UserProduct();
            if (dt.Rows.Count > 0)
            {
                // ID is set only when the row exists, so ID 0 signals a missing product.
                model.ID = ID;
                model.Stock = Convert.ToInt32(dt.Rows[0]["Stock"]);
                model.StockDown = Convert.ToInt32(dt.Rows[0]["StockDown"]);
            }
            return model;
        }

        /// <summary>
        /// 删除商品,没有该商品时返回 false
        /// </summary>
        public bool DeleteByID(int ID, M_UserProduct product)
        {
            return DBHelper.ExecuteNonQuery("DELETE FROM Products WHERE ID=@p0", product.ID) > 0;
        }

        /// <summary>
        /// 对逗号分隔的商品 ID 执行批量操作;ID 不全是整数时不做改动,至少改动一个商品时返回 true
        /// </summary>
        public bool setproduct(int type, string ids)
        {
            string[] items = ids.Split(',');
            int[] idArray = new int[items.Length];
            // Every entry must parse before anything runs: "3,x" returns false, while "3, 5"
            // parses because int.TryParse allows surrounding whitespace.
            for (int i = 0; i < items.Length; i++)
            {
                if (!int.TryParse(items[i], out idArray[i]))
                {
                    return false;
                }
            }
            // Index 0 is null, so type must be 1 to 11. For example, "3,5" with type 5 runs DELETE
            // FROM Products WHERE ID = ANY(@p0) with the int array {3,5}.
            return type > 0 && type < SetSql.Length && DBHelper.ExecuteNonQuery(SetSql[type] + " WHERE ID = ANY(@p0)", idArray) > 0;
        }

        /// <summary>
        /// 把逗号分隔的商品 ID 移到节点 NodeID,至少移动一个商品时返回 true
        /// </summary>
        public bool MoveProduct(string ids, int NodeID)
        {
            // IDs are compared as text: "4,7" moves rows 4 and 7, while a null, padded or
            // non-numeric entry matches nothing, and if nothing matches the result is false.
            return DBHelper.ExecuteNonQuery("UPDATE Products SET NodeID=@p1 WHERE ID::text = ANY(@p0)", (ids ?? "").Split(','), NodeID) > 0;
        }
    }
}
