/*
 * Lets the user pick which rows of a customer table get a message. It adds one numbered check box
 * per row on load, and Submit copies each box's state into the shared bool array at index 1
 * onward, in row order. The array belongs to the caller, who reads it after the dialog closes, so
 * FillArray must run before closing for choices to be seen.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace RENVABEX.SMSSending
{
    public partial class SelectionForm : Form
    {
        DataTable dt = new DataTable();
        /// <summary>
        /// Made to fit the rows only when the caller passes null; otherwise the caller's array is
        /// filled in place so the caller sees the selections.
        /// </summary>
        bool[] sendToThis;
        /// <summary>
        /// Reset to 1 by FillArray before use, so indices start at 1.
        /// </summary>
        int count = 1;
        /// <summary>
        /// Number of ticked boxes found by the last FillArray, shown in the confirmation.
        /// </summary>
        int Selected;
        public SelectionForm(DataTable DT, bool[] sendToThis)
        {
            InitializeComponent();
            dt = DT;
            if (sendToThis != null)
            {
                this.sendToThis = sendToThis;
            }
            else
            {
                // One extra slot because indices start at 1.
                this.sendToThis = new bool[DT.Rows.Count + 1];
            }
        }

        private void SelectionForm_Load(object sender, EventArgs e)
        {
            CheckBox checkBox;
            int count = 0;
            foreach(DataRow row in dt.Rows)
            {
                count++;
                checkBox = new CheckBox();
                // Name and tag carry the 1-based row number; boxes are placed 50 pixels apart
                // starting at y 50.
                checkBox.Name = "Check_" + count.ToString();
                checkBox.Tag = count.ToString();
                string Name = row["Name"].ToString();
                string mobileNumber = row["MobileNo"].ToString();
                string Dues = row["Dues"].ToString();
                checkBox.Text = mobileNumber +"(" +Name +";Due Amount: "+Dues +" )";
                checkBox.AutoSize = true;
                checkBox.Location = new Point(10, count * 50);
                panel1.Controls.Add(checkBox);
            }
        }

        /// <summary>
        /// Walks the panel's check boxes in the order they were added, which is row order, so the
        /// nth box sets index n; the array must have room for every box.
        /// </summary>
        public void FillArray()
        {
            count = 1;
            Selected = 0;
            foreach (Control control in panel1.Controls)
            {
                if(control is CheckBox)
                {
                    if((control as CheckBox).Checked)
                    {
                        sendToThis[count] = true;
                        Selected++;
                    }
                    else
                    {
                        sendToThis[count] = false;
                    }
                    count++;
                }
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // The array is filled before the question, so it holds these choices even if the user
            // cancels; the form closes only on OK.
            FillArray();
            if (MessageBox.Show("You are going to send message to " + (Selected) +
                            " Customers Click OK to proceed else Click Cancel", "Send Message to Customers",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                this.Close();
            }
            else
            {
                MessageBox.Show("Operation: sending Message to Customer  is Canceled", "Operation Canceled");
            }
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            foreach(Control control in panel1.Controls)
            {
                if(control is CheckBox)
                {
                    (control as CheckBox).Checked = true;
                }
            }
        }

        private void btnUnCheckAll_Click(object sender, EventArgs e)
        {
            foreach (Control control in panel1.Controls)
            {
                if (control is CheckBox)
                {
                    (control as CheckBox).Checked = false;
                }
            }
        }
    }
}
