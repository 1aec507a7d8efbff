namespace PelvaLor.Data
{
    /// <summary>
    /// Result flag and message that every R_* reply carries; ret_flag "0" means success.
    /// </summary>
    public class DataBaseResponse
    {
        public string ret_flag { get; set; }
        public string ret_msg { get; set; }
    }
}
