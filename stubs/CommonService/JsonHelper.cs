// Replaces the maker's CommonService library, which is not served: only the members this library calls.
using Newtonsoft.Json;

namespace CommonService.Utils.Common
{
    public static class JsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// With ignoreNull, JSON nulls are skipped, so a member keeps its initial value.
        /// </summary>
        public static T FromJson<T>(string json, bool ignoreNull = false)
        {
            var settings = new JsonSerializerSettings();
            if (ignoreNull)
            {
                settings.NullValueHandling = NullValueHandling.Ignore;
            }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
