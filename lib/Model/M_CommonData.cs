namespace EvreTix.Model
{
    /// <summary>
    /// 内容
    /// </summary>
    public class M_CommonData
    {
        public string Title { get; set; }
    }
}
