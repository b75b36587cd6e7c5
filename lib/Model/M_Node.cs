namespace EvreTix.Model
{
    /// <summary>
    /// 节点
    /// </summary>
    public class M_Node
    {
        public string ContentModel { get; set; }
    }
}
