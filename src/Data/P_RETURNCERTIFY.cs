/*
 * Return-order request: every P_POSPAY field plus new and original sequence numbers, sent by
 * Proc_RETURNCERTIFY.
 */
namespace PelvaLor.Data
{
    /// <summary>
    /// 录退单
    /// </summary>
    public class P_RETURNCERTIFY : P_POSPAY
    {
        public string pay_seq { get; set; }

        public string origin_pay_seq { get; set; }

        public string origin_channel_pay_seq { get; set; }
    }
    public class R_RETURNCERTIFY : DataBaseResponse
    {
        public R_RETURNCERTIFY()
        {
        }
    }
}
