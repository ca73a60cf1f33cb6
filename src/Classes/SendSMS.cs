/*
 * Builds SMS gateway request URLs from the SMSProvider templates and the settings row in the local
 * SQLite SMSDetails table, sends them over HTTP, and picks values out of the flat key:value
 * replies. The constructor fills only the field chosen by Identifier: 1 fills SMSURL for
 * SendingSMS, 2 fills BalanceURL for Balance, 3 fills DilveryURL for DilveryStatus, and 4 fills
 * scheduleMsg. An instance must therefore be built with the number matching the method to be
 * called; the other fields stay empty. Each request goes through ServerRequest, and its reply is
 * read with GetValueFromMessage.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Windows.Forms;
using DataAccessLayer;
using System.Data;
using RENVABEX.Resources.SMS_Provider;

namespace RENVABEX.Classes
{
   class SendSMS
    {
        /// <summary>
        /// Each URL field holds its template with the stored user, password and, where the template
        /// needs them, sender and route already substituted. Per-call placeholders such as NNNN or
        /// JJJJ are replaced later by the method that sends it.
        /// </summary>
        public string SMSURL = "";
        public string BalanceURL = "";
        public string DilveryURL = "";

        public string scheduleMsg = "";

        public SendSMS(int Identifier)
        {
            try
            {
                SQLiteDatabase db = new SQLiteDatabase();
                string query = "Select User,Password,SenderId,RouteId from SMSDetails";
                DataTable dt = db.GetDataTable(query);
                string user = "";
                string pass = "";
                // route starts as 2 but is overwritten by the RouteId of any row read below.
                string route = "2";
                string SenderId = "";
              // With several settings rows, the values of the last row are the ones used.
              foreach(DataRow dr in dt.Rows)
                {
                     user = dr["User"].ToString();
                     pass = dr["Password"].ToString();
                     SenderId = dr["SenderId"].ToString();
                     route = dr["RouteId"].ToString();

                }
                // With no settings row, a message box is shown and the constructor returns early,
                // so every URL field keeps its empty string.
                if(dt.Rows.Count==0)
                {
                    MessageBox.Show("First fill all details in SMS settings Page","Error");
                    return;
                }

                // An Identifier outside 1 to 4 matches no case and also leaves all fields empty.
                switch (Identifier)
                {
                    case 1:
                        SMSURL = SMSProvider.SMSURL;
                        SMSURL = SMSURL.Replace("UUUU", user);
                        SMSURL = SMSURL.Replace("PPPP", pass);
                        SMSURL = SMSURL.Replace("SSSS", SenderId);
                        SMSURL = SMSURL.Replace("RRRR", route);
                        break;
                    case 2:
                        BalanceURL = SMSProvider.BalanceURL;
                        BalanceURL = BalanceURL.Replace("UUUU", user);
                        BalanceURL = BalanceURL.Replace("PPPP", pass);
                        break;
                    case 3:
                        DilveryURL = SMSProvider.DeliveryURL;
                        DilveryURL = DilveryURL.Replace("UUUU", user);
                        DilveryURL = DilveryURL.Replace("PPPP", pass);
                        break;
                    case 4:
                        scheduleMsg = SMSProvider.SchdeuleMessageUrl;
                        scheduleMsg = scheduleMsg.Replace("UUUU", user);
                        scheduleMsg = scheduleMsg.Replace("PPPP", pass);
                        scheduleMsg = scheduleMsg.Replace("SSSS", SenderId);
                        scheduleMsg = scheduleMsg.Replace("RRRR", route);
                        break;


                }









            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns the text after "identifier:" up to the next comma or the end of the message, or
        /// null when the message has no such key.
        /// </summary>
        private string GetValueFromMessage(string identifier, string Message)
        {
            identifier = identifier + ":";
            int index = Message.IndexOf(identifier);

            if (index != -1)
            {
                index += identifier.Length;
                int lastindex = Message.IndexOf(",", index);
                if (lastindex == -1)
                {
                    lastindex = Message.Length;
                }

                // Example: in ErrorMessage:Done,JobId:123 the key JobId starts at 18, so the value
                // starts at 24; with no later comma, the rest of the string, 123, is returned.
                return Message.Substring(index, lastindex - index);
            }
            else
                return null;
        }

        /// <summary>
        /// Works like the overload above, but the value ends at the separator sp instead of a
        /// comma. With sp "|" and identifier "Promo", the text Promo:50|Trans:20 gives 50.
        /// </summary>
        private string GetValueFromMessage(string identifier, string Message, string sp)
        {
            identifier = identifier + ":";
            int index = Message.IndexOf(identifier);

            if (index != -1)
            {
                index += identifier.Length;
                int lastindex = Message.IndexOf(sp, index);
                if (lastindex == -1)
                {
                    lastindex = Message.Length;
                }

                return Message.Substring(index, lastindex - index);
            }
            else
                return null;
        }
        /// <summary>
        /// Requests Url, reads the whole body and removes every double quote. A reply such as
        /// {"ErrorMessage":"Done"} therefore becomes {ErrorMessage:Done} and can be read with
        /// GetValueFromMessage.
        /// </summary>
        public string ServerRequest(string Url)
        {
            string msg = "";
            try
            {
                using (StreamReader reader = new StreamReader(WebRequest.Create(Url).GetResponse().GetResponseStream()))
                    msg = reader.ReadToEnd();
                msg = msg.Replace("\"", "");



                return msg;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the message text; a
                // message containing Timeout is replaced by a fixed text. Callers then inspect
                // that text, for example for resolved:.
                if (ex.Message.Contains("Timeout"))
                    throw new Exception("Server taking too long time or Internet connection problem");
                else
                    throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Both out values are set on every path: the balances on success, and empty strings on any
        /// failure. A failure is shown in a message box rather than thrown to the caller.
        /// </summary>
        public void Balance(out string promo, out string trans)
        {
            try
            {
                string msg = ServerRequest(BalanceURL);

                // The braces are stripped so that the last key's value does not end with }.
                msg = msg.Replace("}", "");
                msg = msg.Replace("{", "");

                string ret;
                ret = GetValueFromMessage("ErrorMessage", msg);
                if (ret == "Done")
                {

                    // The Balance value is itself a Promo/Trans list read with the | separator.
                    // For example, Balance:Promo:50|Trans:20,ErrorMessage:Done gives
                    // Promo:50|Trans:20, from which promo is 50 and trans is 20.
                    promo = GetValueFromMessage("Promo", GetValueFromMessage("Balance", msg), "|");

                    trans = GetValueFromMessage("Trans", GetValueFromMessage("Balance", msg), "|");
                }
                else
                {
                    promo = "";
                    trans = "";
                    // When ErrorMessage is not Done, the reply's error text is thrown so the catch
                    // below shows it to the user.
                    throw new Exception(ret);
                }
            }
            catch (Exception e)
            {
                if (e.Message.Contains("resolved:"))
                {
                    promo = "";
                    trans = "";

                    MessageBox.Show("Check Your Internet connection", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    promo = "";
                    trans = "";
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns the DeliveryStatus value, or No Status when the reply is Done but has no such
        /// key. Any error comes back as the returned string rather than as an exception.
        /// </summary>
        public string DilveryStatus(string jobid)
        {
            try
            {
                // JJJJ in the delivery template is replaced by jobid, such as the job id that
                // SendingSMS returns.
                string durl = DilveryURL.Replace("JJJJ", jobid);
                String message = ServerRequest(durl);

                string code = GetValueFromMessage("ErrorMessage", message);
                if (code == "Done")
                {
                    if (message.Contains("DeliveryStatus"))
                        return GetValueFromMessage("DeliveryStatus", message);
                    else
                        return "No Status";
                }
                else
                {
                    throw new Exception(code);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("resolved:"))
                {
                    MessageBox.Show("Please check Your Internet connection", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return ex.Message;
                }
                else
                {

                    return ex.Message;
                }
            }

        }
        /// <summary>
        /// Fills the per-message placeholders in SMSURL, sends the request and returns the reply's
        /// ErrorMessage value, with jobId taken from the JobId key. Either may be null when its key
        /// is absent. On failure the user sees a message box, jobId is empty and the exception
        /// message is returned.
        /// </summary>
        public string SendingSMS(string number, string msg, string channel, string flashSms, out string jobId)
        {
            try
            {
                string durl = SMSURL;
                // The number and message text are URL-encoded, so characters such as & stay in them.
                durl = durl.Replace("NNNN", Uri.EscapeDataString(number));
                durl = durl.Replace("TTTT", Uri.EscapeDataString(msg));
                // channel and flashSms are inserted as given, without URL encoding.
                durl = durl.Replace("CCCC", channel);
                durl = durl.Replace("FFFF", flashSms);

                string message = ServerRequest(durl);
                message = message.Replace("}", "");
                message = message.Replace("{", "");


                jobId = GetValueFromMessage("JobId", message);


                return GetValueFromMessage("ErrorMessage", message);
            }
            catch (Exception e)
            {
                // Any message containing remote, which includes the name-resolution text, is
                // reported as a connection problem.
                if (e.Message.Contains("The remote name could not be resolved:") || e.Message.Contains("remote"))
                {
                    MessageBox.Show("Please check your Internet connection");
                }
                else
                {
                    MessageBox.Show(e.Message);
                }
                jobId = "";
                return e.Message;

            }

        }


    }
}
