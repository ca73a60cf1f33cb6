/*
 * Moves customer data between the local SQLite database and Excel workbooks and keeps the
 * accounting tables in step. Import reads a workbook through OLE DB and writes each row through
 * sendToDatabase into CustomerDetails and CustomerAccounts, checking the licence limit and raising
 * ProgressChanged along the way. UpdateStartMonth runs when the stored month differs from the
 * current one: it saves a backup workbook through Export, adds each active customer's Plan to
 * Balance and Dues, and writes a month row through InsertReports. The remaining static methods
 * look up, edit or credit single customers, mirroring amounts into the current month's Reports
 * row, and record expenses.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using DataAccessLayer;
using System.Windows.Forms;
using System.IO;


namespace RENVABEX.Classes
{
    class clsAccess
    {
        /// <summary>
        /// Raised during import with a percentage between 1 and 100; it may have no subscribers.
        /// </summary>
        public event ProgressChangedHandler ProgressChanged;
        /// <summary>
        /// Public wrapper around the static Export: it writes any error to the console and rethrows
        /// it.
        /// </summary>
        public void export()
        {
            try
            {
                Export();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

       
           
        private void RaiseProgressChange(int i)
        {
            if(ProgressChanged!= null)
            ProgressChanged(i);

        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example,
        /// ab'c becomes ab''c. null stays null, which String.Format writes as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable Import(string fileName, string fileExt)
        {
            return ReadExcel(fileName, fileExt);
        }

        /// <summary>
        /// Picks the connection string by extension. .xls files go to ReadXSL, which reads every
        /// sheet; every other extension goes to ReadXSLX, which reads only Sheet1.
        /// </summary>
        public DataTable ReadExcel(string fileName, string fileExt)
        {
            string conn = string.Empty;
            // ".xls" in any case takes the Jet path. Every other extension goes to the ACE provider.
            if (fileExt.ToLower().CompareTo(".xls") ==0)//For Excel 1997 to 2007
                conn = @"provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HRD=Yes;IMEX=1';"; //for above 2007  
            else  
                conn = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + "; Extended Properties=\"Excel 12.0 Xml;HDR=YES;IMEX=1;\"";  

            if (fileExt.ToLower().CompareTo(".xls") == 0)

                return ReadXSL(conn);

            // ReadXSLX gets this connection unopened, and the adapter's Fill opens and closes it
            // itself.
            OleDbConnection con = new OleDbConnection(conn);
            return ReadXSLX(con);
            
            
        }
       
        /// <summary>
        /// Loads Sheet1 into a table, imports each of its rows as a customer, and returns the table
        /// even when the import stops early. A failure to read the sheet, or an abort after a
        /// duplicate, ends in the outer catch, which shows the error with advice to use an .xls
        /// file.
        /// </summary>
        private DataTable ReadXSLX(OleDbConnection conn)
        {
            DataTable dt= new DataTable();
            {
                try
                {
                    OleDbDataAdapter myData = new OleDbDataAdapter("Select * From [Sheet1$]", conn);
                    myData.Fill(dt);
                    // k counts the rows handled; it drives both the progress value and the licence
                    // check.
                    int k = 0;
                    if (dt != null)
                    {
                        string customerName,mobileNo;
                        string nUID="";
                        string dues,Credit,Balance;
                        string village = "";
                        string plan,connectionDate;
                        string duplicateNUIDs = "";
                        string status = "Active";
                        bool ignoreAllduplicateNUID = false;
                             
                        foreach(DataRow dr in dt.Rows)
                        {
                            
                            try
                            {
                                customerName = dr["CustomerName"].ToString();
                                dues = dr["Dues"].ToString();
                                Credit = dr["Credit"].ToString();
                                Balance = dr["Balance"].ToString();
                                mobileNo = dr["Mobile"].ToString();
                                nUID = dr["Nuid"].ToString();
                                // A missing Plan column makes the row indexer throw, so the plan
                                // falls back to 180.
                                try
                                {
                                    plan = dr["Plan"].ToString();
                                }
                                catch (Exception)
                                {

                                    plan = "180";
                                }
                                // Village and ConnectionDate share one try. A missing or
                                // unparsable ConnectionDate gives today's date, and village
                                // becomes NotSpecified only when the error text names the Village
                                // column.
                                try
                                {
                                    village = dr["Village"].ToString();
                                    // The date is stored as text with a two-digit day, the full
                                    // month name and a four-digit year.
                                    connectionDate = Convert.ToDateTime(dr["ConnectionDate"].ToString()).ToString("dd MMMM yyyy");
                                }
                                catch (Exception e)
                                {
                                    if(e.Message.Contains("Village"))
                                    {
                                        village = "NotSpecified";
                                    }
                                    connectionDate = DateTime.Now.ToString("dd MMMM yyyy");
                                }
                                status = dr["Status"].ToString();

                                bool allow = true;
                                // The licence is asked on the rows where k is 0, 50, 100 and so
                                // on. On the rows in between, allow stays true.
                                if (k % 50 == 0)//check every 50 customer
                                {
                                    CheckLicence checkLicence = new CheckLicence();
                                    allow = checkLicence.NewCustomerAllowed();

                                }

                                // A row is written only when it has a non-empty Nuid and allow is
                                // true. An empty Nuid leads to the Can't fill message.
                                if (nUID != "" & allow == true)
                                {
                                    sendToDatabase(customerName, dues, Credit, Balance, mobileNo, nUID, village, plan, connectionDate);
                                    // The inserts write no status, so only an Inactive row gets an
                                    // extra update on the statusDetails row with the same NUID.
                                    if (status == "Inactive")
                                    {
                                        SQLiteDatabase db = new SQLiteDatabase();
                                        db.ExecuteNonQuery(String.Format("Update statusDetails set Status = '{0}' where Status_NUID = '{1}'", status, SqlText(nUID)));
                                    }

                                                                                                 }
                                else if (allow == false)
                                {
                                    MessageBox.Show("No of Customers Limit Reached Please ask Licence authority to Increase Limit", "Licence: Cutomer Limit Reached", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                }
                                else
                                {

                                    MessageBox.Show("Can't fill details of this customer Name: " + customerName);

                                }
                            }
                            catch (Exception ex)
                            {

                                // A duplicate NUID shows up as a UNIQUE constraint error from the
                                // insert. The first duplicate asks the user: Yes continues, stops
                                // further prompts and keeps collecting the NUIDs, while No throws
                                // to the outer catch and ends the import.
                                if (ex.Message.Contains("UNIQUE constraint"))
                                {

                                    duplicateNUIDs = duplicateNUIDs + nUID + ",";
                                    if (ignoreAllduplicateNUID == false)
                                    {
                                        if (MessageBox.Show("This NUID is already present in database, Choose Yes for continue No for Abort", "Confirm to Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Warning).ToString() == "Yes")
                                        {

                                            ignoreAllduplicateNUID = true;
                                        }
                                        else
                                        {

                                            throw new Exception("Operation aborted");
                                        }
                                    }

                                }
                                else
                                {
                                    MessageBox.Show(ex.Message);
                                    // Any other error is shown and then asked about again. Yes
                                    // ends the row loop, and No moves on to the next row.
                                    if (MessageBox.Show(ex.Message, "Yes For stop import operation", MessageBoxButtons.YesNo, MessageBoxIcon.Error).ToString() == "Yes")
                                        break;

                                }

                            }
                            // Example: with 200 rows, the row at k 0 reports 1, and the row at k
                            // 199 reports 19900 / 200 + 1 = 100.
                            int progress = (k * 100) / dt.Rows.Count;

                            RaiseProgressChange(progress + 1);
                            k++;
                        }
                        // The comma-separated list of duplicate NUIDs is shown only if the user
                        // chose to continue past them.
                        if(ignoreAllduplicateNUID ==true)
                        {
                            MessageBox.Show(duplicateNUIDs);
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message+ "\n Please create Excel 1997 to 2007 file ( with .xls extention) ");
                   

                }
                
            }

            return dt;
        }

        /// <summary>
        /// Opens the .xls workbook, lists its sheets from the OLE DB schema, and imports each
        /// sheet's rows in turn with the same per-row rules as ReadXSLX. All sheets are loaded into
        /// the one returned table.
        /// </summary>
        private DataTable ReadXSL(string conn)
        {

            DataTable dt = new DataTable();
            using (OleDbConnection dataConnection = new OleDbConnection(conn))
            {
                try
                {
                    dataConnection.Open();
                    // Each sheet appears in the Tables schema as a TABLE_NAME, which is then used
                    // in brackets as the query source.
                    DataTable dt1 = dataConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (dt1 == null)
                    {
                        // Returning here still disposes the connection through the using block.
                        return null;
                    }

                    String[] excelSheets = new String[dt1.Rows.Count];
                    int i = 0;

                    // Add the sheet name to the string array.
                    foreach (DataRow row in dt1.Rows)
                    {
                        excelSheets[i] = row["TABLE_NAME"].ToString();
                        i++;
                    }
                    // k is shared across sheets, so the licence check and the progress count carry
                    // on from one sheet to the next.
                    int k = 0;

                    for (int j = 0; j < excelSheets.Length; j++)
                    {
                        String query = "select * from [" + excelSheets[j] + "]";
                        OleDbDataAdapter queryDataAdapter = new OleDbDataAdapter();
                        OleDbCommand queryCommand = new OleDbCommand();
                        queryCommand.Connection = dataConnection;
                        queryCommand.CommandText = query;
                        queryDataAdapter.SelectCommand = queryCommand;
                        // Fill appends to the same dt on every sheet, so the row loop below skips
                        // the rows of earlier sheets, which were sent already.
                        int firstRow = dt.Rows.Count;
                        queryDataAdapter.Fill(dt);
                        if (dt != null)
                        {
                            string customerName, nUID, mobileNo,dues,Credit,Balance;
                            string village = "";
                            string plan,connectionDate;
                            // The duplicate list and the ignore choice are declared inside the
                            // sheet loop, so they reset for each sheet and the user is asked again
                            // at that sheet's first duplicate.
                            string duplicateNUIDs = "";
                            string status = "Active";
                            bool ignoreAllduplicateNUID = false;
                            nUID = "";
                            foreach(DataRow dr in dt.Rows.Cast<DataRow>().Skip(firstRow))
                            {
                                try
                                {
                                    customerName = dr["CustomerName"].ToString();
                                    dues = dr["Dues"].ToString();
                                    Credit = dr["Credit"].ToString();
                                    Balance = dr["Balance"].ToString(); 
                                    mobileNo = dr["Mobile"].ToString();
                                    nUID = dr["Nuid"].ToString();
                                    try
                                    {
                                        plan = dr["Plan"].ToString();
                                    }
                                    catch (Exception)
                                    {

                                        plan = "180";
                                    }
                                    try
                                    {
                                        village = dr["Village"].ToString();
                                        connectionDate = Convert.ToDateTime(dr["ConnectionDate"].ToString()).ToString("dd MMMM yyyy");
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.Message.Contains("Village"))
                                        {
                                            village = "NotSpecified";
                                        }
                                        connectionDate = DateTime.Now.ToString("dd MMMM yyyy");
                                    }
                                    status = dr["Status"].ToString();
                                    bool allow = true;
                                    if (k % 50 == 0)//check every 50 customer
                                    {
                                        CheckLicence checkLicence = new CheckLicence();
                                        allow = checkLicence.NewCustomerAllowed();
                                    }
                                    

                                    if (nUID != "" & allow==true)
                                    {
                                        sendToDatabase(customerName, dues, Credit, Balance, mobileNo, nUID, village, plan,connectionDate);

                                        if(  status == "Inactive")
                                        {
                                            SQLiteDatabase db = new SQLiteDatabase();
                                            db.ExecuteNonQuery(String.Format("Update statusDetails set Status = '{0}' where Status_NUID = '{1}'", status,SqlText(nUID)));
                                        }

                                    }
                                    else if(allow == false)
                                    {

                                        MessageBox.Show("No of Customers Limit Reached Please ask Licence authority to Increase Limit", "Licence: Cutomer Limit Reached", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        
                                       
                                    }
                                    else
                                    {
                                    
                                        MessageBox.Show("Can't fill details of this customer Name: " + customerName);

                                    }
                                }
                                catch (Exception ex)
                                {

                                    if (ex.Message.Contains("UNIQUE constraint"))
                                    {
                                        duplicateNUIDs = duplicateNUIDs + nUID + ",";
                                        if (ignoreAllduplicateNUID == false)
                                        {
                                            if (MessageBox.Show("This NUID is already present in database, Choose Yes for continue No for Abort", "Confirm to Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Warning).ToString() == "Yes")
                                            {
                                                
                                                ignoreAllduplicateNUID = true;
                                            }
                                            else
                                            {

                                                // This throw leaves every sheet loop and reaches the
                                                // outer catch below.
                                                throw new Exception("Operation aborted");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(ex.Message);
                                        if (MessageBox.Show(ex.Message, "Yes For stop import operation", MessageBoxButtons.YesNo, MessageBoxIcon.Error).ToString() == "Yes")
                                        break;

                                    }

                                }
                                // The divisor is the number of rows loaded so far. Example: 100
                                // rows on the first sheet reach 100 at k 99; if a second sheet
                                // then adds 100 rows, its first row at k 100 reports 10000 / 200 +
                                // 1 = 51.
                                int progress = (k * 100) / dt.Rows.Count;

                                RaiseProgressChange(progress + 1);
                                k++;
                            }

                            if(ignoreAllduplicateNUID == true)
                            {
                                MessageBox.Show(duplicateNUIDs);
                            }
                        }

                    }


          
                }
                catch(Exception e)
                {
                  // Any error that escapes the sheet loop, including Operation aborted, offers to
                  // close the application. No returns the rows loaded so far.
                  DialogResult r =  MessageBox.Show(e.Message, "Yes For Close the Application", MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                    if (r.ToString() == "Yes")
                    {
                        Application.Exit();
                    }

                }


            }

            return dt;
        }

       

        /// <summary>
        /// Runs the month-start work once per calendar month by comparing the two-digit month of
        /// LastUpdate from strftime with the current month as text. Example: a stored 03 against a
        /// current 04 runs the steps and stamps today's date, so a second call in the same month
        /// finds 04 and does nothing.
        /// </summary>
        internal static void UpdateStartMonth()
        {
            SQLiteDatabase db = new SQLiteDatabase();
            string query = "select strftime('%m', LastUpdate) as Month from LastUpdateDetails";
            string s1 = db.ExecuteScalar(query);
            DateTime date = DateTime.Now;
            string monthNumber = date.ToString("MM");
            if (s1 != monthNumber)
            {
                // export the excel file for saving backup
                Export();

                //update the date for this operation
                query = "update LastUpdateDetails set LastUpdate = date('now')";
                db.ExecuteNonQuery(query);

                //update new balance = remaining + plan

                query = "update CustomerAccounts set Balance = Balance + Plan, Dues = Dues + Plan where Acc_NUID in (select Status_NUID from statusDetails where Status = 'Active')";
                // Order matters: Export runs first, so the backup holds balances before this
                // charge, and InsertReports runs last, so its totals include it. Example: an
                // active customer with Balance 100, Dues 100 and Plan 180 ends with 280 and 280.
                db.ExecuteNonQuery(query);
                InsertReports();


            }

        }

       

        /// <summary>
        /// Records this month's movement in Reports: it totals Balance, Credit and Dues over all
        /// CustomerAccounts, subtracts the sums over all existing Reports rows, and inserts the
        /// difference under this month's name. Example: an account Balance total of 5000 against a
        /// Reports sum of 4200 gives 800.
        /// </summary>
        public static void InsertReports()
        {
            int balanceAmount=0,creditAmount=0,duesAmount=0;
            SQLiteDatabase db = new SQLiteDatabase();
            string query = "Select ifnull(sum(Balance),0) as Total_Balance,ifnull(sum(Credit),0) as Total_Credit, ifnull(sum(Dues),0) as Total_Dues from CustomerAccounts";
            foreach (DataRow dr in db.GetDataTable(query).Rows)
            {
                // An empty CustomerAccounts table gives totals of 0.
                balanceAmount = Convert.ToInt32( dr["Total_Balance"].ToString());
                creditAmount = Convert.ToInt32(dr["Total_Credit"].ToString());
                duesAmount = Convert.ToInt32(dr["Total_Dues"].ToString());
            }


            try
            {
                int upBalanceAmount = 0, upCreditAmount = 0, upDuesAmount = 0;
                DateTime date = DateTime.Now;
                 query = "select count(*) from Reports";

                // The count check comes first because sum over no rows is NULL, which ToString
                // turns into empty text that Convert.ToInt32 rejects. With no rows the subtracted
                // values stay 0, so the first row holds the full totals.
                if (Convert.ToInt32( db.ExecuteScalar(query))>0)
                {
                    query = "select sum(Total_Balance) as Balance,sum(Total_Credit) as Credit,sum(Total_Dues) as Dues from Reports";
                    foreach(DataRow dr in db.GetDataTable(query).Rows)
                    { 
                     upBalanceAmount = Convert.ToInt32( dr["Balance"].ToString());
                     upCreditAmount = Convert.ToInt32(dr["Credit"].ToString());
                     upDuesAmount = Convert.ToInt32(dr["Dues"].ToString());

                    }
                }

                int uploadBalanceAmount = balanceAmount - upBalanceAmount;
                int uploadCreditAmount = creditAmount - upCreditAmount;
                int uploadduesAmount = duesAmount  - upDuesAmount;

                date = DateTime.Now;
                // Format Y gives the current culture's year-month text. This text is the
                // Date_Month key matched by every Reports update in this class.
                String thisMonth = date.ToString("Y");

                db.ExecuteNonQuery(string.Format("insert into Reports(Total_Balance,Total_Dues,Total_Credit,Date_Month) values ({0},{1},{2},'{3}')",uploadBalanceAmount,uploadduesAmount,uploadCreditAmount,thisMonth));
                
            }
            catch(Exception e)
            {
                // On a UNIQUE error the same difference is added to the row whose Date_Month is
                // this month, instead of being inserted.
                if (e.Message.Contains("UNIQUE"))
                {
                    int upBalanceAmount = 0, upCreditAmount = 0, upDuesAmount = 0;
                    DateTime date = DateTime.Now;
                    query = "select sum(Total_Balance) as Total_Balance,sum(Total_Credit) as Total_Credit,sum(Total_Dues) as Total_Dues from Reports";
                    foreach (DataRow dr in db.GetDataTable(query).Rows)
                    {
                        upBalanceAmount = Convert.ToInt32(dr["Total_Balance"].ToString());
                        upCreditAmount = Convert.ToInt32(dr["Total_Credit"].ToString());
                        upDuesAmount = Convert.ToInt32(dr["Total_Dues"].ToString());

                    }

                   // As in the insert path, the sum of all rows is subtracted.
                   int uploadBalanceAmount = balanceAmount - upBalanceAmount;
                   int uploadCreditAmount = creditAmount - upCreditAmount;
                   int uploadduesAmount = duesAmount- upDuesAmount;

                    date = DateTime.Now;
                    string thisMonth = date.ToString("Y");
                    db.ExecuteNonQuery(string.Format("Update Reports set Total_Balance = Total_Balance + {0}, Total_Dues = Total_Dues + {1}, Total_Credit = Total_Credit + {2} where Date_Month =\"{3}\"", uploadBalanceAmount, uploadduesAmount, uploadCreditAmount,thisMonth));

                    
                }
                else
                {
                    // Any other error is rethrown as a new Exception carrying only the message.
                    throw new Exception(e.Message);
                    
                }
            }




        }

        /// <summary>
        /// Reverses a credit: the amount is taken off the account's Dues and Balance and off this
        /// month's Reports Balance and Dues, and the status is set. Credit must parse as an
        /// integer, or Convert throws before any write.
        /// </summary>
        internal static void UpdateWithRevert(string Credit, string Status, string Nuid)
        {
            int credit = Convert.ToInt32(Credit);
            SQLiteDatabase db = new SQLiteDatabase();

            
            string query = "update CustomerAccounts Set Dues = Dues - " + credit + ", Balance = Balance - " + credit+" Where Acc_NUID = '"+SqlText(Nuid)+"' ";
            db.ExecuteNonQuery(query);
            db.ExecuteNonQuery(String.Format("update statusDetails set Status = '"+SqlText(Status)+"' where Status_NUID = '"+SqlText(Nuid)+"';"));
            
            // The report row's Total_Credit is left unchanged here.
            db.ExecuteNonQuery(String.Format("update Reports set Total_Balance = Total_Balance - {0},Total_Dues = Total_Dues - {0} where Date_Month = '{1}'",(credit),DateTime.Now.ToString("Y")));
            

        }

        /// <summary>
        /// Writes every c_Details row, ordered by Plan, to a sheet named Details in a new workbook,
        /// then saves it under ./Exported_ plus the current year. The year folder is created when
        /// missing. The file is named after the month before now.
        /// </summary>
        private static void Export()
        {
            SQLiteDatabase dbaccess = new SQLiteDatabase();
            string query = "select Name as CustomerName,cast(NUID as integer) as NUID,cast(MobileNo as integer) as MobileNo,Balance,Credit,Dues,CreditDate as ConnectionDate,LastUpdate as LastRechargeDate from c_Details " +
                            " order by Plan asc";

             var dT = dbaccess.GetDataTable(query);
            Spire.Xls.Workbook workbook = new Spire.Xls.Workbook();
            Spire.Xls.Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "Details";
            sheet.TabColor = System.Drawing.Color.Green;

            // true writes the column names as a header row, starting at row 1, column 1.
            sheet.InsertDataTable(dT, true, 1, 1);

            string sFileName = "./Exported_";
            DateTime currentDate = System.DateTime.Now;
            {
                sFileName = sFileName + currentDate.ToString("yyyy");
            }
            if (!Directory.Exists(sFileName))
            {
                Directory.CreateDirectory(sFileName);

            }

            currentDate = System.DateTime.Now;
            currentDate = currentDate.AddMonths(-1);
            sFileName = sFileName + "/" + currentDate.ToString("Y") + ".xlsx";
            workbook.SaveToFile(sFileName, Spire.Xls.ExcelVersion.Version2016);

        }

        /// <summary>
        /// Inserts one imported customer, with todaydate as CreditDate and today's date as
        /// LastUpdate. The four amounts must parse as integers, or Convert throws before either
        /// insert. Unlike the overload without todaydate, this one leaves Reports unchanged.
        /// </summary>
        public static void sendToDatabase(string name, string dues, string credit,string balance, string mobileNo, string nUID,string village,string Plan,string todaydate)
        {

            int duesI = Convert.ToInt32(dues);
            int creditI = Convert.ToInt32(credit);
            int balanceI = Convert.ToInt32(balance);
            int Plan1 = Convert.ToInt32(Plan);
            DateTime dateTime = DateTime.Now;
            string date = dateTime.ToString("dd MMMM yyyy");
            SQLiteDatabase db = new SQLiteDatabase();

           db.ExecuteNonQuery(String.Format("Insert into CustomerDetails(Name,NUID,MobileNo,CreditDate,Village) values('{0}','{1}','{2}','{3}','{4}')", SqlText(name), SqlText(nUID), SqlText(mobileNo),SqlText(todaydate), SqlText(village)));

           db.ExecuteNonQuery(String.Format("Insert into CustomerAccounts(Acc_NUID,Balance,Credit,Dues,LastUpdate,Plan) values('{0}',{1},{2},{3},'{4}',{5})", SqlText(nUID), balanceI, creditI, duesI, date, Plan1));

            


        }
        /// <summary>
        /// Adds a customer dated today and adds the amounts to this month's Reports row. If no row
        /// has this month's Date_Month, that update changes nothing.
        /// </summary>
        internal static void sendToDatabase(string name, string dues, string credit, string balance, string mobileNo, string nUID, string village, string Plan)
        {
            int duesI = Convert.ToInt32(dues);
            int creditI = Convert.ToInt32(credit);
            int balanceI = Convert.ToInt32(balance);
            int Plan1 = Convert.ToInt32(Plan);
            DateTime dateTime = DateTime.Now;
            string date = dateTime.ToString("dd MMMM yyyy");
            SQLiteDatabase db = new SQLiteDatabase();

            db.ExecuteNonQuery(string.Format("Insert into CustomerDetails(Name,NUID,MobileNo,CreditDate,Village) values('{0}','{1}','{2}','{3}','{4}')", SqlText(name), SqlText(nUID), SqlText(mobileNo), date, SqlText(village)));

            db.ExecuteNonQuery(string.Format("Insert into CustomerAccounts(Acc_NUID,Balance,Credit,Dues,LastUpdate,Plan) values('{0}',{1},{2},{3},'{4}',{5})", SqlText(nUID), balanceI, creditI, duesI, date, Plan1));

            db.ExecuteNonQuery(string.Format("Update Reports set Total_Balance = Total_Balance + {0}, Total_Dues = Total_Dues + {1}, Total_Credit = Total_Credit + {2} where Date_Month = '{3}';",balanceI,duesI,creditI,dateTime.ToString("Y")));
        }

        /// <summary>
        /// Looks up a customer by NUID in c_Details and returns each column as text. With several
        /// matching rows the last one wins; with none it throws after the outs have been set to
        /// empty.
        /// </summary>
        internal static void getDetails(string text, out string name, out string nuid,out string mobile, out string dues, out string plan , out string date1,out string date2,out string village,out string status)
        {
            name = "";nuid = "";mobile =  ""; dues = "";village = "";date1 ="";date2 = "";status = "";plan="";
            bool flag = false;
            SQLiteDatabase db = new SQLiteDatabase();

            string query = "select * from c_Details where NUID = '" + SqlText(text)+"'";
            foreach(DataRow dr in db.GetDataTable(query).Rows)
            {
                 name = dr["Name"].ToString();
                 nuid = dr["NUID"].ToString();
                 mobile = dr["MobileNo"].ToString();
                 village = dr["Village"].ToString();
                 mobile = dr["MobileNo"].ToString();
                 dues = dr["Dues"].ToString();
                 village =  dr["Village"].ToString();
                 date1 = dr["CreditDate"].ToString();
                 date2 = dr["LastUpdate"].ToString();
                 status = dr["Status"].ToString();
                 plan = dr["Plan"].ToString();
                 flag = true;

            }

            if (flag==false)
            {
                throw new Exception("No data for this NUID");
            }


        }
        /// <summary>
        /// Same lookup by MobileNo, but it throws unless exactly one row matches; more than one
        /// match asks for a search by NUID.
        /// </summary>
        internal static void getDetails2(string text, out string name, out string nuid, out string mobile, out string dues, out string plan, out string date1, out string date2, out string village, out string status)
        {
            name = ""; nuid = ""; mobile = ""; dues = ""; village = ""; date1 = ""; date2 = ""; status = ""; plan = "";
            int noOfMatches = 0;
            SQLiteDatabase db = new SQLiteDatabase();

            

            string query = "select * from c_Details where MobileNo = '" + SqlText(text) + "'";
            foreach (DataRow dr in db.GetDataTable(query).Rows)
            {
                name = dr["Name"].ToString();
                nuid = dr["NUID"].ToString();
                mobile = dr["MobileNo"].ToString();
                village = dr["Village"].ToString();
                mobile = dr["MobileNo"].ToString();
                dues = dr["Dues"].ToString();
                village = dr["Village"].ToString();
                date1 = dr["CreditDate"].ToString();
                date2 = dr["LastUpdate"].ToString();
                status = dr["Status"].ToString();
                plan = dr["Plan"].ToString();
                noOfMatches++;

            }
            if (noOfMatches == 0)
            {
                throw new Exception("No data for this MobileNo ");
            }
            else if (noOfMatches > 1)
            {
                throw new Exception("Multiple Entries in Database for this MobileNo Please search by NUID ");
            }


        }

        /// <summary>
        /// The account and status rows keyed by the old NUID take the new plan and the new NUID.
        /// Returns the number of CustomerDetails rows changed.
        /// </summary>
        internal static int updateCustomerDetails(string Name, string NewNUID, string MobileNo, string Village, string Plan, string NUID)
        {
            // Plan is parsed first, so a non-numeric plan throws before any row changes.
            int Plan1 = Convert.ToInt32(Plan);
            SQLiteDatabase db = new SQLiteDatabase();
            int changedRows = db.ExecuteNonQuery(string.Format("Update CustomerDetails set Name = '{0}',NUID = '{1}',MobileNo = '{2}',Village = '{3}' where NUID = '{4}'", SqlText(Name), SqlText(NewNUID), SqlText(MobileNo), SqlText(Village), SqlText(NUID)));

            // The arguments are Plan, old NUID and new NUID, so {2} sets the new key and {1}
            // matches the old one.
            db.ExecuteNonQuery(string.Format("Update CustomerAccounts set Plan = {0}, Acc_NUID = '{2}' where Acc_NUID = '{1}'",Plan1,SqlText(NUID),SqlText(NewNUID)));
            db.ExecuteNonQuery("Update statusDetails set Status_NUID = @p0 where Status_NUID = @p1", NewNUID, NUID);

            // Only the CustomerDetails count is returned; the counts of the two later updates are
            // not checked.
            return changedRows;
    }

        /// <summary>
        /// Applies a credit: on the account Dues falls and Credit rises by the amount, and
        /// LastUpdate becomes today. The status is set, and this month's Reports row moves the same
        /// way. Example: Dues 300, Credit 0 and a credit of 180 give Dues 120 and Credit 180, with
        /// Balance unchanged.
        /// </summary>
        internal static void Update(string Credit, string Status, string Nuid)
        {

            int credit = Convert.ToInt32(Credit);
            DateTime dateTime = DateTime.Now;
            string date = dateTime.ToString("dd MMMM yyyy");
            SQLiteDatabase db = new SQLiteDatabase();

            string query = "update CustomerAccounts Set Dues = Dues - " +credit + ", Credit = Credit + "+credit+", LastUpdate = '" + date + "' Where Acc_NUID = '" + SqlText(Nuid) + "' ";
            db.ExecuteNonQuery(query);
            
            db.ExecuteNonQuery(String.Format("update statusDetails set Status = '" + SqlText(Status) + "' where Status_NUID = '" + SqlText(Nuid) + "';"));
            db.ExecuteNonQuery(String.Format("update Reports set Total_Dues = Total_Dues - {0},Total_Credit = Total_Credit + {0} where Date_Month = '{1}'",(credit), DateTime.Now.ToString("Y")));
             
           

            
        }

        /// <summary>
        /// Inserts one Expenses row dated with this month's Y-format text and returns the number of
        /// rows affected.
        /// </summary>
        internal static int sendToExpenses(int home, int petrol, int account_deposit, int material, int other)
        {
            SQLiteDatabase db = new SQLiteDatabase();
            string str = DateTime.Now.ToString("Y");
            return db.ExecuteNonQuery(String.Format("insert into Expenses(Home,Petrol,Account_Deposit,Material_cost,Others,Expense_Date) values({0},{1},{2},{3},{4},'{5}')",home,petrol,account_deposit,material,other,str));
        }

        /// <summary>
        /// Overwrites every Expenses row whose Expense_Date equals text and returns how many
        /// changed; 0 means no row had that text.
        /// </summary>
        internal static int UpdateToExpenses(int home, int petrol, int account, int material, int other, string text)
        {
            SQLiteDatabase db = new SQLiteDatabase();
            return db.ExecuteNonQuery(String.Format("Update Expenses set Home = {0},Petrol = {1},Account_Deposit = {2},Material_cost = {3},Others = {4} where Expense_Date = '{5}'",home,petrol,account,material,other,SqlText(text)));
            
        }
    }
}
