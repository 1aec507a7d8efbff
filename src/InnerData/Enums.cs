using System.ComponentModel;

namespace PelvaLor.InnerData
{
    /// <summary>
    /// 渠道类型enum
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// The Description text holds the channel name as a string, separate from the enum's
        /// numeric value.
        /// </summary>
        [Description("WECHAT")]
        CT_WX = 1,//微信
        [Description("ALIPAY")]
        CT_ZFB = 2,//支付宝
        [Description("YLEWM")]
        CT_YLEWM =3,//银联
        [Description("BANK")]
        CT_BANK = 4,//银联刷卡
        [Description("OTHER")]
        CT_OTHERS = 5,//其他
    }

    /// <summary>
    /// Only TS_SUCCESS means the payment went through. TS_NEEDQUERY and TS_UNKNOWN leave the
    /// outcome open.
    /// </summary>
    public enum TradeStatus
    {
        TS_FAILED = 0,//支付失败
        TS_SUCCESS = 1,//支付成功
        TS_NEEDQUERY = 2,//等待查询
        TS_UNKNOWN = 3,//支付结果未知
    }
}
