namespace PelvaLor.Data
{
    /// <summary>
    /// One line of a goods_list.
    /// </summary>
    public class GoodsDetail
    {
        public string code { get; set; }
        public float qty { get; set; }
        public float price { get; set; }
    }
}
