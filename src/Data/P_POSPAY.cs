/*
 * Order-entry request sent by Proc_POSPAY with command POSPAY. P_RETURNCERTIFY inherits all of
 * these fields, so any change here also changes the return request.
 */
using System.Collections.Generic;

namespace PelvaLor.Data
{
    /// <summary>
    /// 录单
    /// </summary>
    public class P_POSPAY:BaseRequest
    {
        public float order_orgprice { get; set; }
        public float order_price { get; set; }
        public float order_payprice { get; set; }
        public string init_ticket { get; set; }
        public string member_id { get; set; }

        public List<GoodsDetail> goods_list { get; set; }

        public string memo { get; set; }
        public string pay_code { get; set; }
        public string channel_pay_seq { get; set; }

        public List<PayInfo> pay_info { get; set; }
        /// <summary>
        /// pay_key is an int here but a string in P_PAYCERTIFY and P_FINISHCERTIFY.
        /// </summary>
        public int pay_key { get; set; }
        public string flag { get; set; }
    }
}
