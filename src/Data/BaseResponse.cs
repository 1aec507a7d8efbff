namespace PelvaLor.Data
{
    /// <summary>
    /// Outer envelope of the VIPCERTIFY reply; data holds the inner reply.
    /// </summary>
    public class BaseResponse
    {
        public string return_code { get; set; }
        public string return_msg { get; set; }
        public object data { get; set; }
    }
}
