using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataAccessLayer;
using RENVABEX.Classes;
using RENVABEX.SMSSending;
using SmsGateway;
using Xunit;

namespace RENVABEX.Tests
{
    public class SmsTests : InEmptyFolder
    {
        /// <summary>
        /// The port is fixed, so each test's Dispose must close this listener before the next
        /// test's gateway can bind the port again.
        /// </summary>
        private readonly Gateway gateway = new Gateway("desk", "secret", 10, 10, 5055);

        public SmsTests()
        {
            gateway.Start();
            // The arguments run name, dues, credit, balance, mobile, NUID, village, plan and date,
            // giving two customers in North and one in South.
            clsAccess.sendToDatabase("Asha", "100", "50", "150", "9000000001", "1001", "North", "180", "01 May 2026");
            clsAccess.sendToDatabase("Ravi", "20", "10", "30", "9000000002", "1002", "North", "200", "01 May 2026");
            clsAccess.sendToDatabase("Mina", "0", "0", "0", "9000000003", "1003", "South", "180", "01 May 2026");
            new SQLiteDatabase().ExecuteNonQuery("insert into SMSDetails values ('desk', 'secret', 'RENVBX', '2')");
            // The draft uses every placeholder except {NUID}, so one sent text shows that each
            // value landed in its place.
            new SQLiteDatabase().ExecuteNonQuery("insert into Draft values ('Dues', 'Dear {Name} ({MobileNo}): dues {Dues} & plan {Plan}, balance {Balance}.')");
        }

        public override void Dispose()
        {
            gateway.Stop();
            base.Dispose();
        }

        private static MultipleSMS OpenWindow()
        {
            MultipleSMS form = new MultipleSMS();
            form.Show();
            Assert.Equal(new object[] { "North", "South" }, Ui.Field<ComboBox>(form, "comVillage").Items.Cast<object>());
            // The window's Promotion channel reaches the gateway as Promo, and the balance test
            // later counts those Promo credits.
            Ui.Field<ComboBox>(form, "comChannel").SelectedItem = "Promotion";
            Ui.Field<ComboBox>(form, "comDraft").SelectedItem = "Dues";
            return form;
        }

        private static List<string> Send(MultipleSMS form, Action<Form> onForm = null)
        {
            // The wait condition holds only once the send button has started sendingThread and
            // that thread has ended, so the gateway and database are settled before the assertions
            // run.
            return Ui.Run(() => Ui.Field<Button>(form, "btnSend").PerformClick(), DialogResult.OK,
                () => Ui.Field<Thread>(form, "sendingThread") != null && !Ui.Field<Thread>(form, "sendingThread").IsAlive, onForm);
        }

        private static List<string> SendToNorth()
        {
            using (MultipleSMS form = OpenWindow())
            {
                Ui.Field<ComboBox>(form, "comVillage").SelectedItem = "North";
                return Send(form);
            }
        }

        [Fact]
        public void VillageGetsTheDraftFilledForEachCustomer()
        {
            List<string> shown = SendToNorth();

            Assert.Contains("Send Message to Customers: You are going to send message to 2 Customers Click OK to proceed else Click Cancel", shown);
            Assert.Contains("Report: Done \nDone \n", shown);
            Assert.Equal(new[] { "9000000001 Promo 0 Dear Asha (9000000001): dues 100 & plan 180, balance 150.", "9000000002 Promo 0 Dear Ravi (9000000002): dues 20 & plan 200, balance 30." },
                gateway.Messages.Select(m => m.Number + " " + m.Channel + " " + m.Flash + " " + m.Text));
            // Job ids 1 and 2 come from the gateway's counter, in the order in which the customers
            // were sent.
            Assert.Equal("9000000001 1 Done|9000000002 2 Done", Scalar("select group_concat(MobileNo||' '||JobId||' '||ErrorMessage, '|') from SMSHistory"));
        }

        [Fact]
        public void SendWithoutVillageIsRefused()
        {
            using (MultipleSMS form = OpenWindow())
            {
                List<string> shown = Ui.Run(() => Ui.Field<Button>(form, "btnSend").PerformClick(), DialogResult.OK);

                // Without a village, nothing is confirmed or sent, and this box is the only text
                // shown.
                Assert.Equal(new[] { "Insufficent data to send: Please Choose Village, Draft and Channel atleast" }, shown);
            }
            Assert.Empty(gateway.Messages);
        }

        [Fact]
        public void OnlyTheCheckedRecipientGetsTheMessage()
        {
            List<string> listed = null;
            // Adds customers C3 to C1000 in North, each with a mobile of 8 followed by its number.
            // Together with Asha and Ravi, the selection lists 1000 boxes, and boxes[999] is C1000
            // with mobile 81000.
            new SQLiteDatabase().ExecuteNonQuery("with recursive n(x) as (select 3 union all select x + 1 from n where x < 1000) insert into CustomerDetails(Name, NUID, MobileNo, Village) select 'C' || x, x, '8' || x, 'North' from n");
            using (MultipleSMS form = OpenWindow())
            {
                Ui.Field<ComboBox>(form, "comVillage").SelectedItem = "North";
                Ui.Field<CheckBox>(form, "chkRecipient").Checked = true;
                List<string> shown = Send(form, f =>
                {
                    // The callback acts only on the first SelectionForm it sees and passes over
                    // other forms and later calls.
                    if (!(f is SelectionForm) || listed != null)
                        return;
                    List<CheckBox> boxes = Ui.Field<Panel>(f, "panel1").Controls.OfType<CheckBox>().ToList();
                    listed = boxes.Select(b => b.Text).ToList();
                    Ui.Field<Button>(f, "btnCheckAll").PerformClick();
                    Assert.All(boxes, b => Assert.True(b.Checked));
                    Ui.Field<Button>(f, "btnUnCheckAll").PerformClick();
                    boxes[1].Checked = boxes[999].Checked = true;
                    // Submit is posted with BeginInvoke so that it runs on the form's message loop
                    // after this callback returns.
                    f.BeginInvoke(new Action(() => Ui.Field<Button>(f, "btnSubmit").PerformClick()));
                });

                Assert.Contains("Send Message to Customers: You are going to send message to 2 Customers Click OK to proceed else Click Cancel", shown);
            }
            Assert.Equal(new[] { "9000000001(Asha;Due Amount: 100 )", "9000000002(Ravi;Due Amount: 20 )" }, listed.Take(2));
            Assert.Equal(1000, listed.Count);
            // Only the two checked boxes, Ravi and C1000, get a message.
            Assert.Equal(new[] { "9000000002", "81000" }, gateway.Messages.Select(m => m.Number));
        }

        [Fact]
        public void FailedHistoryInsertIsShownAndEndsTheSending()
        {
            // With SMSHistory gone, the first message still reaches the gateway, and only the
            // storing of its history fails.
            new SQLiteDatabase().ExecuteNonQuery("drop table SMSHistory");

            List<string> shown = SendToNorth();

            Assert.Contains(shown, s => s.StartsWith("Error: ") && s.Contains("no such table: SMSHistory") && s.EndsWith(": In sending Message for Asha"));
            // Exactly one message is sent: the failure for Asha ends the sending before Ravi's
            // turn.
            Assert.Single(gateway.Messages);
        }

        [Fact]
        public void BalanceAndDeliveryStatusAfterTheSends()
        {
            SendToNorth();

            string promo, trans;
            new SendSMS(2).Balance(out promo, out trans);
            // The two Promo sends take the 10 Promo credits down to 8, and Trans stays at 10.
            Assert.Equal("8 10", promo + " " + trans);

            SendSMS delivery = new SendSMS(3);
            Assert.Equal("Delivered", delivery.DilveryStatus(Scalar("select JobId from SMSHistory where MobileNo = '9000000002'")));
            // An unknown job id gives back the gateway's error text instead of a delivery status.
            Assert.Equal("Invalid Job Id", delivery.DilveryStatus("999"));
        }

        [Fact]
        public void WrongPasswordGivesNoBalanceAndShowsTheError()
        {
            new SQLiteDatabase().ExecuteNonQuery("update SMSDetails set Password = 'wrong'");
            string promo = null, trans = null;

            List<string> shown = Ui.Run(() => new SendSMS(2).Balance(out promo, out trans), DialogResult.OK);

            // Both out values carry no text after the login error, and the error reaches the user
            // as a single box.
            Assert.Equal("", promo + trans);
            Assert.Equal(new[] { "Error: Invalid login details" }, shown);
        }

        [Fact]
        public void WithoutSmsSettingsNoUrlIsBuilt()
        {
            new SQLiteDatabase().ExecuteNonQuery("delete from SMSDetails");
            SendSMS sms = null;

            List<string> shown = Ui.Run(() => sms = new SendSMS(1), DialogResult.OK);

            Assert.Equal(new[] { "Error: First fill all details in SMS settings Page" }, shown);
            // With the settings missing, SMSURL stays empty after the error box.
            Assert.Equal("", sms.SMSURL);
        }
    }
}
