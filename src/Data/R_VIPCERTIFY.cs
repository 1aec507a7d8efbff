/*
 * Member details returned by a card lookup. The type extends DataBaseResponse with card, identity,
 * points, goods and payment fields.
 */
using System.Collections.Generic;

namespace PelvaLor.Data
{
    public class R_VIPCERTIFY : DataBaseResponse
    {
        /// <summary>
        /// Both lists start empty, so code reading goods_list or pay_list needs no null check when
        /// a reply omits them.
        /// </summary>
        public R_VIPCERTIFY()
        {
            goods_list = new List<GoodsDetail>();
            pay_list = new List<PayInfo>();
        }
        public string consumers_cardno { get; set; }
        public string consumers_id { get; set; }
        public string consumers_name { get; set; }
        public string consumers_type { get; set; }
        public string trgs { get; set; }
        public string cur_bonus_points { get; set; }
        public List<GoodsDetail> goods_list { get; set; }
        public List<PayInfo> pay_list { get; set; }
    }
}
