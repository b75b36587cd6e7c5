/*
 * Product stock fields; GetproductByid leaves ID at 0 when nothing matched.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 商品
    /// </summary>
    public class M_UserProduct
    {
        public int ID { get; set; }
        public int Stock { get; set; }
        public int StockDown { get; set; }
    }
}
