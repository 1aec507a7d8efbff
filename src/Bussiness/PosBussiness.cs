/*
 * Calls a member and payment service with JSON over HTTP and turns each reply into a pass or fail
 * result with a message. Each Proc_ method stamps a fixed command_id plus the key, store, terminal
 * and channel values from InterfaceParam onto its request. It then posts the request through
 * HttpPost_Json to InterfaceParam.Url and checks the reply's flags, handing back the raw JSON only
 * on success. HttpPost_Json also sets the process-wide certificate callback for HTTPS URLs, while
 * the RestSharp helpers, RSA encryption and timestamp stand alone.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO;
using CommonService;
using PelvaLor.Data;
using RestSharp;
using CommonService.Utils.Common;

namespace PelvaLor.Bussiness
{
    public class PosBussiness
    {

        /// <summary>
        /// Serves as the TLS validation callback: only SslPolicyErrors.None is accepted, so any
        /// chain, name or missing-certificate error makes the request throw a WebException, which
        /// HttpPost_Json reports as false.
        /// </summary>
        public static bool CheckValidationResult(object sender,
        X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns true with the trimmed reply text in response, or false with the failure text
        /// plus the exception message in response, and logs the exchange either way. An HTTP error
        /// status also makes GetResponse throw, so it ends in the false branch too.
        /// </summary>
        public static bool HttpPost_Json(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + data);

                // ContentLength must count bytes, not characters: data "中" is one char but three
                // UTF-8 bytes, so buffer.Length is 3.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);

                // ServicePointManager.ServerCertificateValidationCallback is process-wide, so this
                // assignment affects every later HTTPS request in the process, not only this one.
                if (url.StartsWith("https", System.StringComparison.OrdinalIgnoreCase))
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback =
                    new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

                }

                var webRequest = System.Net.WebRequest.Create(new Uri(url)) as System.Net.HttpWebRequest;
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                webRequest.ContentLength = buffer.Length;
                // Timeout is in milliseconds, so this allows 60 seconds for getting the request
                // stream and the response; reading the body is governed by ReadWriteTimeout, which
                // keeps its default.
                webRequest.Timeout = 60 * 1000;

               
                if (!string.IsNullOrEmpty(accessToken))
                {
                    webRequest.Headers.Add("X-AuthorizationToken", accessToken);
                }
                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
                // Trim removes leading and trailing whitespace before the reply is logged and
                // parsed, so a body of " {...}\n" reaches callers as "{...}".
                var sr = new System.IO.StreamReader(webRequest.GetResponse().GetResponseStream());
                response = sr.ReadToEnd().Trim();

                LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);

                return true;
            }
            catch (Exception ex)
            {
                // The failure text goes into response itself, so callers must use the return
                // value, not the content of response, to tell success from failure.
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }

        /// <summary>
        /// Returns true once Execute returns, with the body in response; the HTTP status code is
        /// not examined, and only an exception thrown here leads to false.
        /// </summary>
        public static bool GetTrans_Json(string url, ref string response)
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", url);

                var client = new RestClient(url);
                // Timeout.Infinite disables RestSharp's timeout, so this call can wait indefinitely.
                client.Timeout = System.Threading.Timeout.Infinite;
                var request = new RestRequest(Method.GET);
                IRestResponse postRes = client.Execute(request);

                response = postRes.Content;
                LogHelper.InfoInterface("接口返回 ", response);
                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }
        /// <summary>
        /// RestSharp post
        /// </summary>
        public static bool PostTrans_Json(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + data);

                // Same contract as GetTrans_Json but as a POST with JSON headers, and without the
                // certificate callback or 60-second timeout of HttpPost_Json.
                var client = new RestClient(url);
                client.Timeout = System.Threading.Timeout.Infinite;
                var request = new RestRequest(Method.POST);

                request.AddHeader("Content-Type", "application/json");
                // login-channel is always sent with the fixed value EA, a header HttpPost_Json
                // does not send.
                request.AddHeader("login-channel", "EA");

                if (!string.IsNullOrEmpty(accessToken))
                {
                    request.AddHeader("X-AuthorizationToken", accessToken);
                }
                // With ParameterType.RequestBody, RestSharp treats the first argument as the
                // content type, so data is sent unchanged as the raw body.
                request.AddParameter("application/json", data, ParameterType.RequestBody);

                IRestResponse postRes = client.Execute(request);

                response = postRes.Content;

                LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);
                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }


        /// <summary>
        /// Reads the file's text as the Base64 modulus, wraps it in .NET's RSAKeyValue XML with a
        /// fixed exponent, and returns the Base64 ciphertext. File, key-format and length errors
        /// are not caught and reach the caller.
        /// </summary>
        public static string RSAEncrypt(string strPublicKeyPath, string strText)
        {
            string strPublicKey = File.ReadAllText(strPublicKeyPath);


            // Replace removes the literal four characters backslash, r, backslash, n as written in
            // the file, not real carriage returns or line feeds.
            strPublicKey = "<RSAKeyValue><Modulus>" + strPublicKey.Replace("\\r\\n", "") + "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";


            using (RSACryptoServiceProvider publicRSA = new RSACryptoServiceProvider())
            {
                publicRSA.FromXmlString(strPublicKey);
                byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(strText);
                // false selects PKCS#1 v1.5 padding, which caps the input at the key size in bytes
                // minus 11: a 2048-bit key accepts at most 256 - 11 = 245 UTF-8 bytes.
                byte[] cipherbytes = publicRSA.Encrypt(textBytes, false);
                return Convert.ToBase64String(cipherbytes);
            }
        }

        /// <summary>
        /// 获取GMT时间
        /// </summary>
        /// <returns></returns>
        public static string GetTimeStamp()
        {
            // Counts milliseconds since the Unix epoch from UtcNow, so the result does not depend
            // on the machine's time zone; one second past the epoch gives "1000".
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalMilliseconds).ToString();
        }

        #region 接口逻辑
        /// <summary>
        /// 会员信息核查接口
        /// </summary>
        /// <param name="interfaceParam"></param>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool Proc_VIPCERTIFY(InterfaceParam interfaceParam, P_VIPCERTIFY req, out string res, out string msg)
        {
            // Returns true only when the call succeeds, return_code is "0" and the nested ret_flag
            // is "0"; res then holds the whole reply and msg stays null. Otherwise it returns
            // false with the service message, a generic text or the exception text in msg, and res
            // stays empty.
            msg = null;
            res = "";


            // These assignments change the caller's req object and run before the try block, so a
            // null req or interfaceParam throws to the caller instead of landing in msg.
            req.command_id = "VIPCERTIFY";
            req.keyt = interfaceParam.Appkey;
            req.shop_id = interfaceParam.FDBH;
            req.terminal_id = interfaceParam.SKTNO;
            req.channel_code = interfaceParam.ChannelCode;

            try
            {
                string interfaceUrl = interfaceParam.Url;

                string response = "";
                // No token is passed, so no X-AuthorizationToken header is sent; on transport
                // failure the detailed text in response is only logged, and msg gets the generic
                // message.
                if (PosBussiness.HttpPost_Json(interfaceUrl, JsonHelper.ToJson(req), ref response, ""))
                {
                    BaseResponse baseRes = JsonHelper.FromJson<BaseResponse>(response);

                    // The string must equal "0" exactly: a reply without return_code leaves it
                    // null, which counts as failure. A null baseRes throws, and the catch below
                    // reports it.
                    if (baseRes.return_code != "0")
                    {
                        msg = baseRes.return_msg;
                        return false;
                    }


                    // The nested data is serialized back to JSON and parsed as DataBaseResponse to
                    // reach the business flag. For example,
                    // {"return_code":"0","data":{"ret_flag":"1","ret_msg":"m"}} returns false with
                    // msg "m".
                    string strdata = JsonHelper.ToJson(baseRes.data);
                    DataBaseResponse dataRes = JsonHelper.FromJson<DataBaseResponse>(strdata, true);

                    if (dataRes.ret_flag != "0")
                    {
                        msg = dataRes.ret_msg;
                        return false;
                    }

                    // res gets the full outer JSON, envelope included, not only the data part.
                    res = response;
                    
                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;
        }

        public static bool Proc_POSPAY(InterfaceParam interfaceParam, P_POSPAY req, out string res, out string msg)
        {
            msg = null;
            res = "";


            req.command_id = "POSPAY";
            req.keyt = interfaceParam.Appkey;
            req.shop_id = interfaceParam.FDBH;
            req.terminal_id = interfaceParam.SKTNO;
            req.channel_code = interfaceParam.ChannelCode;

            try
            {

                string interfaceUrl = interfaceParam.Url;

                string response = "";
                if (PosBussiness.HttpPost_Json(interfaceUrl, JsonHelper.ToJson(req), ref response, ""))
                {

                    // Unlike VIPCERTIFY, the reply is read directly with no return_code envelope,
                    // so only the top-level ret_flag decides success.
                    R_POSPAY dataRes = JsonHelper.FromJson<R_POSPAY>(response);

                    if (dataRes.ret_flag != "0")
                    {
                        msg = dataRes.ret_msg;
                        return false;
                    }               
                    res = response;
                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Also catches parse failures, such as a non-JSON body returned with a success
                // status; msg then carries the exception text.
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;
        }

        public static bool Proc_PAYCERTIFY(InterfaceParam interfaceParam, P_PAYCERTIFY req, out string res, out string msg)
        {
            msg = null;
            res = "";


            req.command_id = "PAYCERTIFY";
            req.keyt = interfaceParam.Appkey;
            req.shop_id = interfaceParam.FDBH;
            req.terminal_id = interfaceParam.SKTNO;
            req.channel_code = interfaceParam.ChannelCode;

            try
            {
                string interfaceUrl = interfaceParam.Url;

                string response = "";
                if (PosBussiness.HttpPost_Json(interfaceUrl, JsonHelper.ToJson(req), ref response, ""))
                {

                    // The reply is judged by its top-level ret_flag alone: "0" means success, and
                    // anything else, null included, yields ret_msg in msg.
                    R_PAYCERTIFY dataRes = JsonHelper.FromJson<R_PAYCERTIFY>(response);

                    if (dataRes.ret_flag != "0")
                    {
                        msg = dataRes.ret_msg;
                        return false;
                    }
                    res = response;
                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;
        }

        public static bool Proc_FINISHCERTIFY(InterfaceParam interfaceParam, P_FINISHCERTIFY req, out string res, out string msg)
        {
            msg = null;
            res = "";


            req.command_id = "FINISHCERTIFY";
            req.keyt = interfaceParam.Appkey;
            req.shop_id = interfaceParam.FDBH;
            req.terminal_id = interfaceParam.SKTNO;
            req.channel_code = interfaceParam.ChannelCode;

            try
            {
                string interfaceUrl = interfaceParam.Url;

                string response = "";
                if (PosBussiness.HttpPost_Json(interfaceUrl, JsonHelper.ToJson(req), ref response, ""))
                {

                    // A reply lacking ret_flag leaves it null, which is not "0", so the call fails
                    // with whatever ret_msg held, possibly null.
                    R_FINISHCERTIFY dataRes = JsonHelper.FromJson<R_FINISHCERTIFY>(response);

                    if (dataRes.ret_flag != "0")
                    {
                        msg = dataRes.ret_msg;
                        return false;
                    }
                    res = response;
                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;
        }

        public static bool Proc_RETURNCERTIFY(InterfaceParam interfaceParam, P_RETURNCERTIFY req, out string res, out string msg)
        {
            msg = null;
            res = "";

            // P_RETURNCERTIFY inherits every P_POSPAY field, so the body carries the order fields
            // plus the return's own sequence numbers.
            req.command_id = "RETURNCERTIFY";
            req.keyt = interfaceParam.Appkey;
            req.shop_id = interfaceParam.FDBH;
            req.terminal_id = interfaceParam.SKTNO;
            req.channel_code = interfaceParam.ChannelCode;

            try
            {
                string interfaceUrl = interfaceParam.Url;

                string response = "";
                if (PosBussiness.HttpPost_Json(interfaceUrl, JsonHelper.ToJson(req), ref response, ""))
                {

                    R_RETURNCERTIFY dataRes = JsonHelper.FromJson<R_RETURNCERTIFY>(response);

                    if (dataRes.ret_flag != "0")
                    {
                        msg = dataRes.ret_msg;
                        return false;
                    }

                    res = response;
                }
                else
                {
                    msg = "调用失败!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "接口异常!" + ex.Message;
                return false;
            }

            return true;
        }
        #endregion

    }

}
