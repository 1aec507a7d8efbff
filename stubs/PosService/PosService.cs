// Stand-in for the member and payment service, which cannot be had here: an HTTP server on loopback
// that answers the five commands of PosBussiness from a table of two members and the payments it has taken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public class PosService
{
    private static readonly string[] commands = { "VIPCERTIFY", "POSPAY", "PAYCERTIFY", "FINISHCERTIFY", "RETURNCERTIFY" };
    private static readonly string[] fields = { "consumers_cardno", "consumers_id", "consumers_name", "consumers_type", "cur_bonus_points" };
    private readonly Dictionary<string, JObject> members = new Dictionary<string, JObject>();
    private readonly HashSet<string> payments = new HashSet<string>();
    private readonly HttpListener listener = new HttpListener();
    private readonly string appkey;

    public PosService(string prefix, string appkey)
    {
        this.appkey = appkey;
        listener.Prefixes.Add(prefix);
        AddMember("8800001", "1001", "张三", "金卡", "1200");
        AddMember("8800002", "1002", "李四", "普通卡", "80");
    }

    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
        new PosService(prefix, args.Length > 1 ? args[1] : "demo").Start();
        Console.WriteLine("PosService listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void AddMember(params string[] values)
    {
        var member = new JObject();
        for (int i = 0; i < fields.Length; i++)
        {
            member[fields[i]] = values[i];
        }
        members[values[0]] = member;
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            int status = 200;
            JObject reply;
            try
            {
                reply = Answer(context.Request);
            }
            catch (Exception ex)
            {
                status = 400;
                reply = Flag("1", "请求无效:" + ex.Message);
            }
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private JObject Answer(HttpListenerRequest request)
    {
        if (request.HttpMethod != "POST")
        {
            throw new InvalidOperationException("只接受POST");
        }
        JObject req;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
        {
            req = JObject.Parse(reader.ReadToEnd());
        }
        string command = (string)req["command_id"];
        if (Array.IndexOf(commands, command) < 0)
        {
            throw new InvalidOperationException("未知命令:" + command);
        }
        if ((string)req["keyt"] != appkey)
        {
            return command == "VIPCERTIFY"
                ? new JObject { ["return_code"] = "1", ["return_msg"] = "appkey错误" }
                : Flag("1", "appkey错误");
        }
        switch (command)
        {
            case "VIPCERTIFY":
                JObject member;
                JObject data = members.TryGetValue((string)req["consumers_cardno"] ?? "", out member)
                    ? new JObject(member) { ["ret_flag"] = "0", ["ret_msg"] = "" }
                    : Flag("1", "会员不存在");
                return new JObject { ["return_code"] = "0", ["return_msg"] = "", ["data"] = data };
            case "PAYCERTIFY":
                if (!members.Values.Any(m => (string)m["consumers_id"] == (string)req["member_id"]))
                {
                    return Flag("1", "会员不存在");
                }
                string paySeq = (string)req["pay_seq"];
                payments.Add(paySeq);
                return new JObject { ["ret_flag"] = "0", ["ret_msg"] = "", ["pay_seq"] = paySeq, ["channel_pay_seq"] = Guid.NewGuid().ToString("N") };
            case "FINISHCERTIFY":
                return Paid((string)req["pay_seq"]);
            case "RETURNCERTIFY":
                return Paid((string)req["origin_pay_seq"]);
            default: // POSPAY
                return Flag("0", "");
        }
    }

    private JObject Paid(string paySeq)
    {
        return payments.Contains(paySeq ?? "") ? Flag("0", "") : Flag("1", "支付记录不存在");
    }

    private static JObject Flag(string flag, string msg)
    {
        return new JObject { ["ret_flag"] = flag, ["ret_msg"] = msg };
    }
}
