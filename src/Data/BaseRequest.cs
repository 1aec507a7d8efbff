namespace PelvaLor.Data
{
    /// <summary>
    /// Fields that every Proc_* call sets on its request before it is sent.
    /// </summary>
    public class BaseRequest
    {
        public string command_id { get; set; }
        public string keyt { get; set; }
        public string shop_id { get; set; }
        public string terminal_id { get; set; }
        public string channel_code { get; set; }
    }
}
