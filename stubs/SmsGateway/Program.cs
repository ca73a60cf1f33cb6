// Stand-in for the SMS provider's HTTP API, which cannot be reached from here. It keeps one account
// and answers SendSMS, CheckBalance and GetDelivery in the provider's JSON form, on
// http://localhost:5055/ unless given another port.
// Start: mono SmsGateway.exe <user> <password> <promo credit> <trans credit> [port]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace SmsGateway
{
    public class SentMessage
    {
        public string Number, Text, Channel, Flash, JobId;
        public DateTime Sent;
    }

    public class Gateway
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string user, password;
        private readonly Dictionary<string, int> credit = new Dictionary<string, int>();
        private int lastJobId;

        public readonly List<SentMessage> Messages = new List<SentMessage>();

        public Gateway(string user, string password, int promo, int trans, int port)
        {
            this.user = user;
            this.password = password;
            credit["Promo"] = promo;
            credit["Trans"] = trans;
            listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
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
                    byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath, context.Request.QueryString));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private string Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            lock (Messages)
            {
                if (query["user"] != user || query["password"] != password)
                    return Error("001", "Invalid login details");

                switch (path)
                {
                    case "/api/SendSMS":
                        return Send(query["number"] ?? "", query["text"] ?? "", query["channel"] ?? "", query["flashsms"] ?? "0");
                    case "/api/CheckBalance":
                        return "{\"ErrorCode\":\"000\",\"ErrorMessage\":\"Done\",\"Balance\":\"Promo:" + credit["Promo"] + "|Trans:" + credit["Trans"] + "\"}";
                    case "/api/GetDelivery":
                        SentMessage sent = Messages.FirstOrDefault(m => m.JobId == query["jobid"]);
                        if (sent == null)
                            return Error("013", "Invalid Job Id");
                        return "{\"ErrorCode\":\"000\",\"ErrorMessage\":\"Done\",\"DeliveryReports\":[{\"MobileNumber\":\"" + sent.Number +
                            "\",\"DeliveryStatus\":\"Delivered\",\"DeliveryDate\":\"" + sent.Sent.ToString("yyyy-MM-dd HH:mm:ss") + "\"}]}";
                    default:
                        return Error("404", "Unknown request");
                }
            }
        }

        private string Send(string number, string text, string channel, string flash)
        {
            if (number == "" || !number.All(char.IsDigit))
                return Error("013", "Invalid mobile number");
            if (text.Trim() == "")
                return Error("014", "Empty message text");
            if (!credit.ContainsKey(channel))
                return Error("015", "Invalid channel");
            if (credit[channel] < 1)
                return Error("021", "Insufficient credits");

            credit[channel]--;
            SentMessage sent = new SentMessage { Number = number, Text = text, Channel = channel, Flash = flash, JobId = (++lastJobId).ToString(), Sent = DateTime.Now };
            Messages.Add(sent);
            Console.WriteLine("sent job {0} to {1} on {2} (flash {3}): {4}", sent.JobId, number, channel, flash, text);
            return "{\"ErrorCode\":\"000\",\"ErrorMessage\":\"Done\",\"JobId\":\"" + sent.JobId +
                "\",\"MessageData\":[{\"Number\":\"" + number + "\",\"MessageId\":\"" + sent.JobId + "\"}]}";
        }

        private static string Error(string code, string reason)
        {
            return "{\"ErrorCode\":\"" + code + "\",\"ErrorMessage\":\"" + reason + "\",\"JobId\":\"\",\"MessageData\":null}";
        }

        public static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: SmsGateway.exe <user> <password> <promo credit> <trans credit> [port]");
                return;
            }
            int port = args.Length > 4 ? int.Parse(args[4]) : 5055;
            new Gateway(args[0], args[1], int.Parse(args[2]), int.Parse(args[3]), port).Start();
            Console.WriteLine("SMS gateway stand-in on http://localhost:{0}/ (Ctrl+C ends it)", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
