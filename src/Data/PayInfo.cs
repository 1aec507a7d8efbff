/*
 * One payment line, used in the pay_info lists of P_PAYCERTIFY and P_POSPAY and in the pay_list of
 * R_VIPCERTIFY; it can nest its own goods_list.
 */
using System.Collections.Generic;

namespace PelvaLor.Data
{
    public class PayInfo
    {
        public string mkt { get; set; }
        public string operators { get; set; }
        public string cashier_no { get; set; }
        public string code { get; set; }
        /// <summary>
        /// amount is an int, unlike the float order prices, so it cannot hold a fractional value.
        /// </summary>
        public int amount { get; set; }
        public string out_trade_seq { get; set; }
        public string origout_trade_seq { get; set; }
        public string invoice_seq { get; set; }
        public string timestamp { get; set; }
        public string channel { get; set; }
        public string passwd { get; set; }
        public string customer_id { get; set; }
        public List<GoodsDetail> goods_list { get; set; }
        public string memo { get; set; }
        public string postype { get; set; }
        public string type { get; set; }
        public string order_seq { get; set; }
        public string sign { get; set; }
    }
}
