CREATE TABLE CustomerDetails(Name TEXT, NUID TEXT UNIQUE, MobileNo TEXT, CreditDate TEXT, Village TEXT);
CREATE TABLE CustomerAccounts(Acc_NUID TEXT UNIQUE, Balance INTEGER, Credit INTEGER, Dues INTEGER, LastUpdate TEXT, Plan INTEGER);
CREATE TABLE statusDetails(Status_NUID TEXT UNIQUE, Status TEXT);
CREATE TRIGGER NewCustomerStatus AFTER INSERT ON CustomerDetails
BEGIN
    INSERT INTO statusDetails(Status_NUID, Status) VALUES (new.NUID, 'Active');
END;
CREATE VIEW c_Details AS
    SELECT d.Name, d.NUID, d.MobileNo, d.Village, d.CreditDate, a.Balance, a.Credit, a.Dues, a.LastUpdate, a.Plan, s.Status
    FROM CustomerDetails d
    LEFT JOIN CustomerAccounts a ON a.Acc_NUID = d.NUID
    LEFT JOIN statusDetails s ON s.Status_NUID = d.NUID;
CREATE TABLE LastUpdateDetails(LastUpdate TEXT);
INSERT INTO LastUpdateDetails(LastUpdate) VALUES (date('now'));
CREATE TABLE Reports(Total_Balance INTEGER, Total_Dues INTEGER, Total_Credit INTEGER, Date_Month TEXT UNIQUE);
CREATE TABLE Expenses(Home INTEGER, Petrol INTEGER, Account_Deposit INTEGER, Material_cost INTEGER, Others INTEGER, Expense_Date TEXT UNIQUE);
CREATE TABLE SMSDetails(User TEXT, Password TEXT, SenderId TEXT, RouteId TEXT);
CREATE TABLE SMSHistory(MobileNo TEXT, JobId TEXT, ErrorMessage TEXT, DilveryStatus TEXT, SendingDateTime TEXT);
CREATE TABLE Draft(DraftName TEXT UNIQUE, DraftMessage TEXT);
