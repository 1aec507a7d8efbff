/*
 * Holds one endpoint's connection settings. The Proc_ methods in PosBussiness post to Url and copy
 * Appkey, FDBH, SKTNO and ChannelCode into each request's keyt, shop_id, terminal_id and
 * channel_code.
 */
namespace PelvaLor.Data
{
    public class InterfaceParam
    {
        private int id;
        private string name;
        private string url;
        private string appkey;
        private string appsecret;
        private string channelCode;
        private string valieTime;
        private string fdbh;
        private string sktno;

        /// <summary>
        /// Each property reads and writes its private field directly with no checks, so null or
        /// empty values pass straight into requests.
        /// </summary>
        public int Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Url { get => url; set => url = value; }
        public string Appkey { get => appkey; set => appkey = value; }
        public string Appsecret { get => appsecret; set => appsecret = value; }
        public string ChannelCode { get => channelCode; set => channelCode = value; }
        public string ValieTime { get => valieTime; set => valieTime = value; }
        public string FDBH { get => fdbh; set => fdbh = value; }
        public string SKTNO { get => sktno; set => sktno = value; }
    }
}
