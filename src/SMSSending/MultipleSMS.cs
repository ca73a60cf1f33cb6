/*
 * Sends one SMS message to customers of the chosen village and logs each send that gets a job id.
 * The form loads the village and draft lists, then turns the channel box and flash box into the
 * channel and flash values used for sending. On Send, the customer rows are read on the UI thread;
 * unless Select Recipient is checked they all get the message, otherwise SelectionForm marks
 * chosen rows in sendToThis first. A background thread sends to each row and passes every result
 * to UIinvoke, which collects successes into report and shows it after the last send. While that
 * thread is running, the form cannot be closed.
 */
using RENVABEX.Classes;
using System;
using System.Data;
using System.Linq;

using System.Windows.Forms;

namespace RENVABEX.SMSSending
{
    public partial class MultipleSMS : Form
    {
        /// <summary>
        /// Set through the out argument of SendingSMS on the sending thread; an empty value means
        /// no history row is written for that send.
        /// </summary>
        string jobid;
        /// <summary>
        /// Passed to SendingSMS for each message: "Promo" or "Trans", chosen in
        /// comChannel_SelectedIndexChanged.
        /// </summary>
        public string channel { get; private set; }
        /// <summary>
        /// "1" when the Flash SMS box is checked, otherwise "0"; passed to SendingSMS as is.
        /// </summary>
        public string flash { get; private set; }
        System.Threading.Thread sendingThread;
        string report;
        /// <summary>
        /// One flag per customer row, indexed from 1 as SelectionForm numbers its check boxes, so
        /// index 0 is never set by the form; btnSend_Click grows it to fit the rows.
        /// </summary>
        public bool[] sendToThis = new bool[1000];

        public MultipleSMS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles every double quote so the value stays inside the "..." literals these queries
        /// build, for example a"b becomes a""b; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("\"", "\"\"");
        }

        //For logging sms history
        private void SMSHistory(string mobileNo, string jobid, string result, string DeliveryStatus)
        {
            try
            {
                DataAccessLayer.SQLiteDatabase con = new DataAccessLayer.SQLiteDatabase();
                // The date is written with the "G" format of the current culture, so its text
                // follows the machine's regional settings.
                string query = string.Format("Insert Into SMSHistory(MobileNo,JobId,ErrorMessage,DilveryStatus,SendingDateTime) " +
                    "values(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\")", EscapeSql(mobileNo), EscapeSql(jobid), EscapeSql(result), EscapeSql(DeliveryStatus),
                    DateTime.Now.ToString("G"));
                con.ExecuteNonQuery(query);
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so a failed insert reaches the sending
                // thread's catch and ends that sending.
                throw;
            }
        }

        /// <summary>
        /// Fills the village list with each distinct village once, in sorted order, then loads the
        /// drafts.
        /// </summary>
        private void MultipleSMS_Load(object sender, EventArgs e)
        {
            string query = "Select distinct Village from CustomerDetails order by Village";
            DataTable dt = new DataAccessLayer.SQLiteDatabase().GetDataTable(query);
            comVillage.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                comVillage.Items.Add(row["Village"].ToString());
            }

            ReloadDraftDetails();

            // Defaults that match an empty channel box and an unchecked flash box, until their
            // handlers change them.
            channel = "Trans";
            flash = "0";
        }

        /// <summary>
        /// Lists draft names and locks the message box while any draft exists, so text comes from a
        /// draft unless Edit Draft is checked; with no drafts the box is unlocked for typing.
        /// </summary>
        private void ReloadDraftDetails()
        {
            rtxtDraft.Enabled = false;
            DataTable dt = new DataAccessLayer.SQLiteDatabase().GetDataTable("Select DraftName from Draft");
            comDraft.Items.Clear();
            foreach(DataRow row in dt.Rows)
            {
                comDraft.Items.Add(row["DraftName"].ToString());
            }
            if(dt.Rows.Count == 0)
            {
                rtxtDraft.Enabled = true;
            }
        }

        

        private void comDraft_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataAccessLayer.SQLiteDatabase con = new DataAccessLayer.SQLiteDatabase();

                // Shows the saved message of the draft whose name is selected; any database error
                // is shown in a message box instead.
                rtxtDraft.Text = con.ExecuteScalar(string.Format("Select DraftMessage from Draft where DraftName = \"{0}\"", EscapeSql(comDraft.Text)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void chkEditDraft_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEditDraft.Checked)
            {
                rtxtDraft.Enabled = true;
            }
            else
            {
                rtxtDraft.Enabled = false;
            }
        }

        private void comChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any text other than "Promotion" maps to "Trans".
            if (comChannel.Text == "Promotion")
            {
                channel = "Promo";
            }
            else
            {
                channel = "Trans";
            }
        }

        private void chkFlash_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFlash.Checked)
            {
                flash = "1"; 
            }
            else
            {
                flash = "0";
            }
        }

        /// <summary>
        /// Village and channel must both be chosen, and there must be either a draft name or typed
        /// text; for example, no draft but typed text still passes.
        /// </summary>
        private bool EssentialFilled()
        {
            if (comChannel.Text == "" ||  comVillage.Text == "")
            {
                return false;
            }

            if (comDraft.Text == "" && rtxtDraft.Text == "")
            {
                return false;
            }

            return true;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (EssentialFilled() == false)
                {
                    MessageBox.Show("Please Choose Village, Draft and Channel atleast", "Insufficent data to send", MessageBoxButtons.OK,
                        MessageBoxIcon.Stop);
                    return;
                }

                // The trimmed message is the template for each customer; NUID stays empty for
                // every send.
                string MobileNo = "", NUID = "", text = rtxtDraft.Text.Trim(), plan = ""; ;
                string Name = "";

               
                    DataAccessLayer.SQLiteDatabase con = new DataAccessLayer.SQLiteDatabase();
                    
                    
                        // Reads every customer row for the village here, on the UI thread, before
                        // any sending thread starts.
                        string query = String.Format("Select * from c_Details where Village = \"{0}\"",
                            EscapeSql(comVillage.Text));
                        DataTable dt = con.GetDataTable(query);
                        // Cleared before each sending so the final report lists only this run's
                        // successes.
                        report = "";
                    if (chkRecipient.Checked == false)
                    {
                        if (MessageBox.Show("You are going to send message to " + dt.Rows.Count + 
                            " Customers Click OK to proceed else Click Cancel", "Send Message to Customers", 
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                        {
                            // Kept so each customer's text is built from the unchanged template,
                            // not from the previous customer's filled-in text.
                            string original = text;
                            int i = 0;
                           
                                        // Sends in the background so the form stays responsive;
                                        // each row's result goes to UIinvoke.
                                        sendingThread = new System.Threading.Thread(() =>
                                        {
                                            try
                                            {
                                            foreach (DataRow row in dt.Rows)
                                            {
                                                i += 1;
                                                Name = row["Name"].ToString();
                                                MobileNo = row["MobileNo"].ToString();
                                                plan = row["Plan"].ToString();
                                                string dues = row["Dues"].ToString();
                                                string balance = row["Balance"].ToString();

                                                UserMethods userMethods = new UserMethods();
                                                // Fills the customer's name, dues, plan, balance and
                                                // mobile number into the template.
                                                text = userMethods.ReplaceText(text, Name, dues, plan, balance, NUID, MobileNo);

                                                RENVABEX.Classes.SendSMS sendSMS = new RENVABEX.Classes.SendSMS(1);
                                                string sendingResult = sendSMS.SendingSMS(MobileNo, text, channel, flash, out jobid);

                                                // Restores the template before the next row.
                                                text = original;

                                                if (jobid != "")
                                                {
                                                    SMSHistory(MobileNo, jobid, sendingResult, "");
                                                }

                                                // Total is the row count, so the report is shown
                                                // after the last row; with no rows no report
                                                // appears.
                                                UIinvoke(sendingResult, i, dt.Rows.Count, Name);
                                            }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failure on this thread ends the sending and is
                                                // shown like an error reply.
                                                UIinvoke(ex.Message, i, dt.Rows.Count, Name);
                                            }
                                        });
                                sendingThread.Start();

                        }
                        else
                        {
                            MessageBox.Show("Operation: sending Message to Customer of Village "+comVillage.Text+" is Canceled", "Operation Canceled");
                        }

                    }
                    else
                    {
                        // Math.Max keeps the array from shrinking; rows need indices 1 to the row
                        // count, so length must be at least count plus one.
                        Array.Resize(ref sendToThis, Math.Max(sendToThis.Length, dt.Rows.Count + 1));
                        SelectionForm sf = new SelectionForm(dt, sendToThis);
                        // Blocks until the selection form closes; that form writes its choices
                        // into sendToThis in place.
                        sf.ShowDialog(this);
                        string original = text;
                        int i = 0;
                        // The report is shown after the last selected row.
                        int last = Array.LastIndexOf(sendToThis, true, dt.Rows.Count);
                        // With 5 rows and rows 2 and 4 selected, last is 4, so the report shows
                        // after row 4; with none selected last is -1 and no report appears.
                        sendingThread = new System.Threading.Thread(() =>
                        {
                            try
                            {
                            foreach (DataRow row in dt.Rows)
                            {
                                // Incremented before the lookup, so rows map to indices 1, 2, 3
                                // and so on, matching SelectionForm's numbering; the array is
                                // grown above to hold an index for every row.
                                i += 1;
                                Name = row["Name"].ToString();
                                MobileNo = row["MobileNo"].ToString();
                                plan = row["Plan"].ToString();
                                string dues = row["Dues"].ToString();
                                string balance = row["Balance"].ToString();

                                // Rows left unchecked are skipped but still advance i.
                                if (sendToThis[i])
                                {
                                    UserMethods userMethods = new UserMethods();
                                    text = userMethods.ReplaceText(text, Name, dues, plan, balance, NUID, MobileNo);

                                    RENVABEX.Classes.SendSMS sendSMS = new RENVABEX.Classes.SendSMS(1);
                                    string sendingResult = sendSMS.SendingSMS(MobileNo, text, channel, flash, out jobid);

                                    text = original;

                                    if (jobid != "")
                                    {
                                        SMSHistory(MobileNo, jobid, sendingResult, "");
                                    }

                                    UIinvoke(sendingResult, i, last, Name);
                                }
                            }
                            }
                            catch (Exception ex)
                            {
                                UIinvoke(ex.Message, i, last, Name);
                            }
                           
                            
                        });
                        sendingThread.Start();
                        
                    }
            }
            catch (Exception ex)
            {
                // Detects a DNS failure by its message text; only exceptions thrown on the UI
                // thread, before a worker starts, reach this handler; the workers catch their own.
                if (ex.Message.Contains("The remote name could not be resolved:"))
                {
                    MessageBox.Show("Please check your Internet connection");
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, so the sending thread waits until each result has
        /// been shown; report is only touched here and in btnSend_Click.
        /// </summary>
        public void UIinvoke(string result, int i, int total, string Name)
        {
            this.Invoke(new Action(() =>
            {
                if (result.Contains("Done"))
                {
                    // Each success adds a line, so the report lists every successful result of
                    // this sending.
                    report = report + result + " \n";
                }
                else if (result.Contains("The remote name could not be resolved:"))
                {
                    MessageBox.Show("Please check your Internet connection");
                }
                else
                {
                    MessageBox.Show(result + ": In sending Message for " + Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                // i equals total only for the last row sent, or when the failing row was that row.
                if (i == total)
                {
                    MessageBox.Show(report, "Report", MessageBoxButtons.OK);
                }
        }));
        }

        /// <summary>
        /// Closing is cancelled while the sending thread is alive, so the form stays open until
        /// every send has finished.
        /// </summary>
        private void MultipleSMS_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sendingThread != null)
            {
                if (sendingThread.IsAlive)
                {
                    e.Cancel = true;
                }
            }

        }
    }
}
