/*
 * Card lookup request: adds card number and certify type to BaseRequest.
 */
namespace PelvaLor.Data
{
    /// <summary>
    /// 添加线上消费场会员关键信息
    /// </summary>
    public class P_VIPCERTIFY:BaseRequest
    {
        public string consumers_cardno { get; set; }
        public string certify_type { get; set; }
    }
}
