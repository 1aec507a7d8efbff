/*
 * Runs one member and payment sequence against the service whose URL and key come from the command
 * line: it checks a member card, posts an order, certifies a payment, finishes that payment and
 * then returns it. Each step is a PosBussiness Proc_* call that fills res and msg and returns a
 * success flag, and Print echoes all three. The paySeq made once from GetTimeStamp ties together
 * the last three calls. Only a failed member check stops the run early, with exit code 1.
 */
using System;
using System.Collections.Generic;
using CommonService.Utils.Common;
using PelvaLor.Bussiness;
using PelvaLor.Data;

// Usage: dotnet run --project example -- <url> <appkey> <cardno>
var param = new InterfaceParam { Url = args[0], Appkey = args[1], FDBH = "S001", SKTNO = "01", ChannelCode = "POS" };
string res, msg;

bool ok = PosBussiness.Proc_VIPCERTIFY(param, new P_VIPCERTIFY { consumers_cardno = args[2] }, out res, out msg);
Print("VIPCERTIFY", ok, msg, res);
// Without a verified member there is no consumers_id for the later calls, so the run stops here.
if (!ok)
{
    Console.WriteLine("会员核查失败: " + msg);
    return 1;
}
// The envelope's data is read as a plain object, so it is serialized back to JSON and read again
// as R_VIPCERTIFY. The ignoreNull flag leaves members at their defaults where the JSON holds null.
var member = JsonHelper.FromJson<R_VIPCERTIFY>(JsonHelper.ToJson(JsonHelper.FromJson<BaseResponse>(res).data), true);
Console.WriteLine("会员: " + member.consumers_name + ", 积分: " + member.cur_bonus_points);

var goods = new List<GoodsDetail>
{
    new GoodsDetail { code = "G001", qty = 1, price = 12.5f },
    new GoodsDetail { code = "G002", qty = 2, price = 8 }
};
// The goods add up to 12.5 × 1 + 8 × 2 = 28.5, which is the figure used for all three order
// prices.
var order = new P_POSPAY
{
    member_id = member.consumers_id,
    order_orgprice = 28.5f,
    order_price = 28.5f,
    order_payprice = 28.5f,
    goods_list = goods,
    pay_info = new List<PayInfo> { new PayInfo { code = "CASH", amount = 28, goods_list = goods } }
};
// From here on the results are only printed, and the run goes on even if a step fails.
ok = PosBussiness.Proc_POSPAY(param, order, out res, out msg);
Print("POSPAY", ok, msg, res);

string paySeq = PosBussiness.GetTimeStamp();
ok = PosBussiness.Proc_PAYCERTIFY(param, new P_PAYCERTIFY { member_id = member.consumers_id, pay_seq = paySeq, order_price = 28.5f }, out res, out msg);
Print("PAYCERTIFY", ok, msg, res);

ok = PosBussiness.Proc_FINISHCERTIFY(param, new P_FINISHCERTIFY { member_id = member.consumers_id, pay_seq = paySeq, goods_list = goods }, out res, out msg);
Print("FINISHCERTIFY", ok, msg, res);

// The return gets its own sequence number, "R" plus paySeq, and names the payment it reverses
// through origin_pay_seq.
ok = PosBussiness.Proc_RETURNCERTIFY(param, new P_RETURNCERTIFY { member_id = member.consumers_id, pay_seq = "R" + paySeq, origin_pay_seq = paySeq, goods_list = goods }, out res, out msg);
Print("RETURNCERTIFY", ok, msg, res);
return 0;

static void Print(string name, bool ok, string msg, string res)
{
    Console.WriteLine(name + ": " + ok + " msg=" + msg + " res=" + res);
}
