/*
 * Drives the customer, report, expense, rollover and export calls of clsAccess against a fresh
 * database and reads the stored rows back through concatenated SQL. Helpers flatten a customer
 * row, a month's report row or a lookup result into one pipe-joined string, so each assertion
 * compares one line of text. Money moves are checked as balance, dues and credit together, both on
 * the customer and on the report row keyed by Month. The rollover backup and the export are both
 * looked for as a last-month workbook under Exported_ plus the current year.
 */
using System;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using RENVABEX.Classes;
using Xunit;

namespace RENVABEX.Tests
{
    public class AccessTests : InEmptyFolder
    {
        /// <summary>
        /// Uses the same "Y" year-month pattern as the Date_Month and Expense_Date values the
        /// assertions expect. It follows the current culture, so the exact text depends on where
        /// the tests run.
        /// </summary>
        private static readonly string Month = DateTime.Now.ToString("Y");

        /// <summary>
        /// Reorders its arguments into sendToDatabase's order (name, dues, credit, balance, mobile,
        /// NUID, village, plan, date). It always passes the connection date 01 May 2026, which the
        /// expected rows repeat.
        /// </summary>
        private static void Import(string name, string nuid, string mobile, string village, int plan, int balance, int dues, int credit)
        {
            clsAccess.sendToDatabase(name, dues.ToString(), credit.ToString(), balance.ToString(), mobile, nuid, village, plan.ToString(), "01 May 2026");
        }

        private static string Customer(string nuid)
        {
            // The joined columns are Name, MobileNo, Village, CreditDate, Balance, Dues, Credit,
            // Plan and Status. For example, Import(..., 180, 150, 100, 50) reads back as ...|01
            // May 2026|150|100|50|180|Active.
            return Scalar("select Name||'|'||MobileNo||'|'||Village||'|'||CreditDate||'|'||Balance||'|'||Dues||'|'||Credit||'|'||Plan||'|'||Status from c_Details where NUID = '" + nuid + "'");
        }

        private static string Report(string month)
        {
            return Scalar("select Total_Balance||'|'||Total_Dues||'|'||Total_Credit from Reports where Date_Month = '" + month + "'");
        }

        private static string FindByNuid(string text)
        {
            string name, nuid, mobile, dues, plan, date1, date2, village, status;
            // date1 and date2 are read but left out of the joined text, so these assertions do not
            // depend on the stored dates.
            clsAccess.getDetails(text, out name, out nuid, out mobile, out dues, out plan, out date1, out date2, out village, out status);
            return string.Join("|", name, nuid, mobile, dues, plan, village, status);
        }

        private static string FindByMobile(string text)
        {
            string name, nuid, mobile, dues, plan, date1, date2, village, status;
            clsAccess.getDetails2(text, out name, out nuid, out mobile, out dues, out plan, out date1, out date2, out village, out status);
            return string.Join("|", name, nuid, mobile, dues, plan, village, status);
        }

        [Fact]
        public void ImportedRowIsStoredActiveAndItsNuidOnlyOnce()
        {
            Import("Asha", "N1", "9000000001", "North", 180, 150, 100, 50);
            Assert.Equal("Asha|9000000001|North|01 May 2026|150|100|50|180|Active", Customer("N1"));

            // A second import with the same NUID must fail inside SQLite. The message check ties
            // the failure to the unique key rather than to any other error.
            Exception ex = Assert.ThrowsAny<Exception>(() => Import("Other", "N1", "9000000009", "South", 180, 0, 0, 0));
            Assert.Contains("UNIQUE constraint", ex.Message);
        }

        [Fact]
        public void AddingACustomerMovesThisMonthsReport()
        {
            Import("Asha", "N1", "9000000001", "North", 180, 150, 100, 50);
            clsAccess.InsertReports();

            // This eight-argument overload is given no connection date, and the expected row
            // carries today's date as dd MMMM yyyy.
            clsAccess.sendToDatabase("Ravi", "20", "10", "30", "9000000002", "N2", "South", "200");

            Assert.Equal("Ravi|9000000002|South|" + DateTime.Now.ToString("dd MMMM yyyy") + "|30|20|10|200|Active", Customer("N2"));
            // 180|120|60 is Asha's 150|100|50 plus Ravi's 30|20|10, so adding a customer raises
            // this month's report row as well.
            Assert.Equal("180|120|60", Report(Month));
        }

        [Fact]
        public void FindByNuidAndByMobileWantOneMatch()
        {
            Import("Asha", "N1", "9000000001", "North", 180, 150, 100, 50);
            Import("Ravi", "N2", "9000000002", "South", 200, 0, 0, 0);
            // Ravi and Mina share one mobile number, so the lookup by mobile has two matches.
            Import("Mina", "N3", "9000000002", "South", 200, 0, 0, 0);

            Assert.Equal("Asha|N1|9000000001|100|180|North|Active", FindByNuid("N1"));
            // An unknown NUID must fail with exactly this message, while the mobile lookups below
            // only fix the start of theirs.
            Assert.Equal("No data for this NUID", Assert.ThrowsAny<Exception>(() => FindByNuid("N9")).Message);

            Assert.Equal("Asha|N1|9000000001|100|180|North|Active", FindByMobile("9000000001"));
            Assert.StartsWith("No data for this MobileNo", Assert.ThrowsAny<Exception>(() => FindByMobile("9000000009")).Message);
            Assert.StartsWith("Multiple Entries in Database", Assert.ThrowsAny<Exception>(() => FindByMobile("9000000002")).Message);
        }

        [Fact]
        public void EditingACustomerChangesDetailsAndPlan()
        {
            Import("Asha", "N1", "9000000001", "North", 180, 150, 100, 50);

            // The last argument is the NUID to find and the second is the one to store. Exactly
            // one row must change, and the row under N7 keeps the old balance, dues, credit and
            // connection date.
            Assert.Equal(1, clsAccess.updateCustomerDetails("Asha K", "N7", "9111111111", "East", "250", "N1"));

            Assert.Equal("Asha K|9111111111|East|01 May 2026|150|100|50|250|Active", Customer("N7"));
        }

        [Fact]
        public void PaymentAndRevertMoveAccountStatusAndReport()
        {
            Import("Asha", "N1", "9000000001", "North", 300, 300, 300, 0);
            clsAccess.InsertReports();

            // A payment of 100 against 300 dues lowers dues to 200 and raises credit to 100, while
            // balance stays at 300. The month's report moves the same way.
            clsAccess.Update("100", "Active", "N1");
            Assert.Equal("300|200|100|Active", Scalar("select Balance||'|'||Dues||'|'||Credit||'|'||Status from c_Details"));
            Assert.Equal("300|200|100", Report(Month));

            // The revert of 50 comes off balance and dues (300 to 250, 200 to 150) but leaves
            // credit at 100, and it sets the status given.
            clsAccess.UpdateWithRevert("50", "Inactive", "N1");
            Assert.Equal("250|150|100|Inactive", Scalar("select Balance||'|'||Dues||'|'||Credit||'|'||Status from c_Details"));
            Assert.Equal("250|150|100", Report(Month));
        }

        [Fact]
        public void ExpensesOfTheMonthAreAddedThenUpdated()
        {
            Assert.Equal(1, clsAccess.sendToExpenses(1, 2, 3, 4, 5));
            Assert.Equal(1, clsAccess.UpdateToExpenses(10, 20, 30, 40, 50, Month));
            // The update is matched on the month text, so a month that has no row changes nothing
            // and returns 0.
            Assert.Equal(0, clsAccess.UpdateToExpenses(7, 7, 7, 7, 7, "Another month"));

            // The single row holds the updated amounts and the current month, which sendToExpenses
            // stored without being given it.
            Assert.Equal("10|20|30|40|50|" + Month, Scalar("select Home||'|'||Petrol||'|'||Account_Deposit||'|'||Material_cost||'|'||Others||'|'||Expense_Date from Expenses"));
        }

        [Fact]
        public void MonthReportIsInsertedThenAddedTo()
        {
            // This is a report row for another month. The expected 50|40|30 is Asha's 150|100|50
            // less this row's 100|60|20.
            new DataAccessLayer.SQLiteDatabase().ExecuteNonQuery("insert into Reports values (100, 60, 20, 'January 2000')");
            Import("Asha", "N1", "9000000001", "North", 180, 150, 100, 50);
            clsAccess.InsertReports();
            Assert.Equal("50|40|30", Report(Month));

            Import("Ravi", "N2", "9000000002", "South", 200, 30, 20, 10);
            clsAccess.InsertReports();
            // 80|60|40 is both customers' 180|120|60 less the same January 2000 row. The count of
            // two shows that the second call changed this month's row instead of adding one.
            Assert.Equal("80|60|40", Report(Month));
            Assert.Equal("2", Scalar("select count(*) from Reports"));
        }

        [Fact]
        public void RolloverBacksUpChargesActiveCustomersAndReportsOnceAMonth()
        {
            string lastMonth = DateTime.Now.AddMonths(-1).ToString("Y");
            // The folder is named after the current year, while the file is named after last
            // month.
            string backup = "Exported_" + DateTime.Now.ToString("yyyy") + "/" + lastMonth + ".xlsx";
            Import("Asha", "N1", "9000000001", "North", 180, 100, 100, 0);
            Import("Ravi", "N2", "9000000002", "South", 200, 50, 50, 0);
            // Status is kept in statusDetails, keyed by Status_NUID. Ravi is made Inactive so that
            // the rollover has a customer it must skip.
            new DataAccessLayer.SQLiteDatabase().ExecuteNonQuery("update statusDetails set Status = 'Inactive' where Status_NUID = 'N2'");
            new DataAccessLayer.SQLiteDatabase().ExecuteNonQuery("insert into Reports values (150, 150, 0, '" + lastMonth + "')");

            // Straight after the database is made, this call must do nothing, so no backup
            // appears.
            clsAccess.UpdateStartMonth();
            Assert.False(File.Exists(backup));

            // Moves the last rollover back to the start of last month, so the next call sees a new
            // month.
            new DataAccessLayer.SQLiteDatabase().ExecuteNonQuery("update LastUpdateDetails set LastUpdate = date('now', 'start of month', '-1 month')");
            clsAccess.UpdateStartMonth();

            Assert.True(File.Exists(backup));
            Assert.Equal(DateTime.Now.ToString("MM"), Scalar("select strftime('%m', LastUpdate) from LastUpdateDetails"));
            // Asha, who is active with plan 180, is charged once: balance and dues go from 100 to
            // 100 + 180 = 280, and credit is unchanged.
            Assert.Equal("Asha|9000000001|North|01 May 2026|280|280|0|180|Active", Customer("N1"));
            // Ravi is inactive, so he keeps 50|50 even though his plan is 200.
            Assert.Equal("Ravi|9000000002|South|01 May 2026|50|50|0|200|Inactive", Customer("N2"));
            // 180|180|0 for the new month matches the single charge of 180. It also equals the
            // customers' 330|330|0 less last month's 150|150|0.
            Assert.Equal("180|180|0", Report(Month));
        }

        [Fact]
        public void ExportWritesAllCustomersByPlan()
        {
            Import("Asha", "1001", "9000000001", "North", 300, 150, 100, 50);
            Import("Ravi", "1002", "9000000002", "South", 200, 30, 20, 10);

            new clsAccess().export();

            using (ExcelPackage package = new ExcelPackage(new FileInfo("Exported_" + DateTime.Now.ToString("yyyy") + "/" + DateTime.Now.AddMonths(-1).ToString("Y") + ".xlsx")))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Single();
                Assert.Equal("Details", sheet.Name);
                Assert.Equal(System.Drawing.Color.Green.ToArgb(), sheet.TabColor.ToArgb());
                Assert.Equal("CustomerName NUID MobileNo Balance Credit Dues ConnectionDate LastRechargeDate",
                    string.Join(" ", Enumerable.Range(1, 8).Select(c => sheet.Cells[1, c].Text)));
                // Ravi (plan 200) comes before Asha (plan 300) even though he was imported second.
                // The data columns read balance, credit and dues (30, 10, 20), then the connection
                // date. Row 4 is empty, so the sheet holds only the two customers.
                Assert.Equal("Ravi 1002 9000000002 30 10 20 01 May 2026", string.Join(" ", Enumerable.Range(1, 7).Select(c => sheet.Cells[2, c].Text)));
                Assert.Equal("Asha", sheet.Cells[3, 1].Text);
                Assert.Equal("", sheet.Cells[4, 1].Text);
            }
        }
    }
}
