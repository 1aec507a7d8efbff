/*
 * Request and reply types for the FINISHCERTIFY command. Proc_FINISHCERTIFY fills the inherited
 * BaseRequest fields, posts this class as JSON and reads ret_flag from the reply.
 */
using System.Collections.Generic;

namespace PelvaLor.Data
{
    /// <summary>
    /// 会员支付结果通知
    /// </summary>
    public class P_FINISHCERTIFY : BaseRequest
    {
        public List<GoodsDetail> goods_list { get; set; }
        public string memo { get; set; }
        public string channel_pay_seq { get; set; }
        public string pay_key { get; set; }
        /// <summary>
        /// Prices here are strings, while P_PAYCERTIFY and P_POSPAY hold them as float.
        /// </summary>
        public string order_price { get; set; }
        public string channel_price { get; set; }
        public string oper_flag { get; set; }
        public string type { get; set; }
        public string member_id { get; set; }
        public string pay_seq { get; set; }
        public string order_type { get; set; }

    }
    public class R_FINISHCERTIFY : DataBaseResponse
    {
        public R_FINISHCERTIFY()
        {
        }
    }
}
