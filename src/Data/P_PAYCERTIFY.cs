/*
 * Request and reply types for the PAYCERTIFY command. Proc_PAYCERTIFY stamps command_id, keyt,
 * shop_id, terminal_id and channel_code before sending. The reply adds nothing to
 * DataBaseResponse, so only its ret_flag and ret_msg are read.
 */
using System.Collections.Generic;

namespace PelvaLor.Data
{
    /// <summary>
    /// 会员支付
    /// </summary>
    public class P_PAYCERTIFY : BaseRequest
    {
        public string pay_no { get; set; }
        /// <summary>
        /// order_price and order_frac are float, but channel_price below is a string, so the two
        /// kinds of amount serialize differently.
        /// </summary>
        public float order_price { get; set; }
        public float order_frac { get; set; }

        public string pay_id { get; set; }

        public string pay_mm { get; set; }

        public string verify_code { get; set; }


        public string trace { get; set; }
        public string merchant_id { get; set; }
        public string batch_no { get; set; }
        public string reference { get; set; }
        public string flag { get; set; }
        public string memo { get; set; }
        public string pay_key { get; set; }
        public string pay_seq { get; set; }
        public string type { get; set; }
        public string member_id { get; set; }
        public string channel_price { get; set; }
        public string channel_pay_seq { get; set; }
        public List<PayInfo> pay_info { get; set; }
        public string order_type { get; set; }

    }
    public class R_PAYCERTIFY : DataBaseResponse
    {
        public R_PAYCERTIFY()
        {
        }
    }
}
