// Stand-in for PayFeaturesSync.dll, which sends the features of the payments subscription to a
// web service: it POSTs the data to the URL at once and then every interval seconds.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ManagedCommon.Utils.Tracing;

namespace PayFeaturesSync
{
    public static class PayFeaturesSync
    {
        private static Timer timer;

        public static void SetHttpWebRequestParams(string url, string postData, string interval)
        {
            FreeAllResources();
            int period = int.Parse(interval, CultureInfo.InvariantCulture) * 1000;
            timer = new Timer(state => Post(url, postData), null, 0, period);
        }

        public static void FreeAllResources()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private static void Post(string url, string postData)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(postData);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                request.GetResponse().Close();
            }
            catch (WebException ex)
            {
                TraceMessage.Error("PayFeaturesSync: POST to " + url + " failed: " + ex.Message);
            }
        }
    }
}
