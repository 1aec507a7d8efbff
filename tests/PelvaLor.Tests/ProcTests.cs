/*
 * Integration tests that run the Proc_* calls and the raw post and get helpers against an
 * in-process PosService on a free loopback port. ServiceFixture starts one service for the
 * ProcTests class, all of its tests share it, and the service is stopped when they finish. Because
 * the service keeps every payment it certifies across requests, the payment test uses a fresh
 * sequence number. Param builds each request's InterfaceParam, and its default appkey matches the
 * key the service was started with, so passing any other key exercises rejection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CommonService.Utils.Common;
using PelvaLor.Bussiness;
using PelvaLor.Data;
using Xunit;

namespace PelvaLor.Tests
{
    public class ServiceFixture : IDisposable
    {
        public readonly string Url;
        private readonly PosService service;

        public ServiceFixture()
        {
            // Binding to port 0 lets the operating system choose a free port. The probe is then
            // stopped so that HttpListener can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // HttpListener requires each prefix to end in a slash.
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            service = new PosService(Url, "demo");
            service.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw, which ends the service's background
            // loop.
            service.Stop();
        }
    }

    public class ProcTests : IClassFixture<ServiceFixture>
    {
        private readonly string url;

        public ProcTests(ServiceFixture fixture)
        {
            url = fixture.Url;
        }

        private InterfaceParam Param(string appkey = "demo")
        {
            return new InterfaceParam { Url = url, Appkey = appkey, FDBH = "S001", SKTNO = "01", ChannelCode = "POS" };
        }

        [Fact]
        public void VipCertify_ChecksEnvelopeAndMember()
        {
            string res, msg;
            Assert.True(PosBussiness.Proc_VIPCERTIFY(Param(), new P_VIPCERTIFY { consumers_cardno = "8800001" }, out res, out msg));
            // The envelope's data arrives as a generic JSON object, so it is serialized and read
            // again as R_VIPCERTIFY.
            string data = JsonHelper.ToJson(JsonHelper.FromJson<BaseResponse>(res).data);
            Assert.Equal("张三", JsonHelper.FromJson<R_VIPCERTIFY>(data, true).consumers_name);

            // For an unknown card the service puts a ret_flag of "1" inside data. The test expects
            // that message in msg and an empty res.
            Assert.False(PosBussiness.Proc_VIPCERTIFY(Param(), new P_VIPCERTIFY { consumers_cardno = "1234" }, out res, out msg));
            Assert.Equal("会员不存在", msg);
            Assert.Equal("", res);

            // With a wrong key the service answers with return_code "1" and no data, and the test
            // expects its return_msg in msg.
            Assert.False(PosBussiness.Proc_VIPCERTIFY(Param("wrong"), new P_VIPCERTIFY { consumers_cardno = "8800001" }, out res, out msg));
            Assert.Equal("appkey错误", msg);
        }

        [Fact]
        public void PosPay_SendsOrderAndReadsRetFlag()
        {
            var order = new P_POSPAY
            {
                member_id = "1001",
                order_price = 30.5f,
                goods_list = new List<GoodsDetail>
                {
                    new GoodsDetail { code = "G1", qty = 1, price = 10.5f },
                    new GoodsDetail { code = "G2", qty = 2, price = 10 }
                },
                pay_info = new List<PayInfo> { new PayInfo { code = "CASH", amount = 30 } }
            };
            string res, msg;
            Assert.True(PosBussiness.Proc_POSPAY(Param(), order, out res, out msg));

            // With a wrong key the service replies with ret_flag "1", and its ret_msg is expected
            // in msg.
            Assert.False(PosBussiness.Proc_POSPAY(Param("wrong"), order, out res, out msg));
            Assert.Equal("appkey错误", msg);
        }

        [Fact]
        public void Payment_IsFinishedAndReturned()
        {
            // A new GUID keeps this payment distinct from anything else the shared service has
            // recorded.
            string paySeq = Guid.NewGuid().ToString("N");
            string res, msg;
            Assert.True(PosBussiness.Proc_PAYCERTIFY(Param(), new P_PAYCERTIFY { member_id = "1001", pay_seq = paySeq, order_price = 20 }, out res, out msg));
            // The service adds a freshly generated channel_pay_seq to each payment it certifies.
            Assert.Contains("channel_pay_seq", res);

            Assert.True(PosBussiness.Proc_FINISHCERTIFY(Param(), new P_FINISHCERTIFY { member_id = "1001", pay_seq = paySeq }, out res, out msg));
            // "none" was never certified, so the service finds no payment record for it.
            Assert.False(PosBussiness.Proc_FINISHCERTIFY(Param(), new P_FINISHCERTIFY { member_id = "1001", pay_seq = "none" }, out res, out msg));

            // The return has its own pay_seq; only origin_pay_seq names the payment.
            Assert.True(PosBussiness.Proc_RETURNCERTIFY(Param(), new P_RETURNCERTIFY { pay_seq = "R" + paySeq, origin_pay_seq = paySeq }, out res, out msg));
            // Here pay_seq names a certified payment but origin_pay_seq does not. The failure
            // shows that only origin_pay_seq is looked up.
            Assert.False(PosBussiness.Proc_RETURNCERTIFY(Param(), new P_RETURNCERTIFY { pay_seq = paySeq, origin_pay_seq = "none" }, out res, out msg));
        }

        [Fact]
        public void Proc_FailsWhenNothingListens()
        {
            var param = Param();
            // Nothing normally listens on loopback port 1, so the connection fails. The test
            // expects a false result and the fixed failure message, not an exception.
            param.Url = "http://127.0.0.1:1/";
            string res, msg;
            Assert.False(PosBussiness.Proc_POSPAY(param, new P_POSPAY(), out res, out msg));
            Assert.Equal("调用失败!", msg);
        }

        [Fact]
        public void RestSharpHelpers_ReturnTheBody()
        {
            string response = "";
            // The raw body holds only command_id, keyt and the card, which are all the service
            // reads for VIPCERTIFY. A known card therefore gets return_code "0".
            Assert.True(PosBussiness.PostTrans_Json(url, "{\"command_id\":\"VIPCERTIFY\",\"keyt\":\"demo\",\"consumers_cardno\":\"8800002\"}", ref response, "token"));
            Assert.Equal("0", JsonHelper.FromJson<BaseResponse>(response).return_code);

            // The service refuses a GET with status 400 and a body whose ret_flag is "1". The test
            // expects the helper to still return true and hand over that body.
            Assert.True(PosBussiness.GetTrans_Json(url, ref response));
            Assert.Equal("1", JsonHelper.FromJson<R_POSPAY>(response).ret_flag);
        }
    }
}
