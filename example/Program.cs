/*
 * Builds a fresh SQLite database at the path in the first argument, or in the temp folder, then
 * walks one employee's day through the business-layer classes and prints each result. The static
 * connection string must be set and the schema loaded before any other call. The order of steps
 * matters: login stores the device id that both sign-in calls pass, and the manager's pending list
 * is read after the leave is saved, so the application it finds is the one that gets approved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using HighriseHRBusinessLayer;
using HighriseHRDataAccessLayer;
using HighriseHREntity;

// A new database from src/Schema.sql each run, then a day's work through the BL classes.
string strPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "highrise-example.db");
// Removing the old file makes each run start empty; File.Delete does not throw when the file is
// absent.
File.Delete(strPath);
string ConString = "Data Source=" + strPath;
SqlHelper.strConnectionString = ConString;
SqlHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
// Employee 2 reports to employee 1, which is what lets employee 1 see the leave in Team mode; the
// balance row gives employee 2 twelve days of type 1.
SqlHelper.ExecuteNonQuery(
    "INSERT INTO Employee (Emp_Id, EmpName, UserName, Password, OrgCode, Reporting_Emp_Id) VALUES " +
    "(1, 'Maya Manager', 'maya', 'maya-pass', 'HR01', NULL), (2, 'Eli Employee', 'eli', 'eli-pass', 'HR01', 1); " +
    "INSERT INTO LeaveType VALUES (1, 'Casual'); INSERT INTO LeaveBalance VALUES (2, 1, 12)");

DataTable dtLogin = new LoginBL(ConString).ValidateLogin("eli", "eli-pass", "HR01", "phone-42", "push-42");
int EmpId = Convert.ToInt32(dtLogin.Rows[0]["Emp_Id"]);
Console.WriteLine("Logged in: " + dtLogin.Rows[0]["EmpName"]);

SigninBL objSigninBL = new SigninBL(ConString);
Console.WriteLine("Signed in at " + objSigninBL.Signin(EmpId, 19.07, 72.87, "phone-42", DateTime.Today.AddHours(9), "office").Rows[0]["Sign_In"]);
Console.WriteLine("Signed out at " + objSigninBL.Signin(EmpId, 19.07, 72.87, "phone-42", DateTime.Today.AddHours(18), "office").Rows[0]["Sign_Out"]);
DataRow drStatus = objSigninBL.GetSigninStatus(EmpId).Tables[0].Rows[0];
Console.WriteLine("Sign-in status: in " + drStatus["Sign_In"] + ", out " + drStatus["Sign_Out"]);

ApplicationBL objApplicationBL = new ApplicationBL(ConString);
Console.WriteLine("Balance before: " + Balance(objApplicationBL.GetYearlyLeaveDetails(EmpId)));
int LeaveAppId = objApplicationBL.SaveLeaveApplication(new LeaveApplication { EmpId = EmpId, LeaveTypeId = 1, LeaveDate = DateTime.Today.ToString("yyyy-MM-dd"), ApplicationType = 1, Reason = "Family event" });
Console.WriteLine("Applied for a day of leave: LeaveApp_Id " + LeaveAppId);

List<LeaveDetailsForAction> lstAction = new List<LeaveDetailsForAction>();
// Manager 1 in Team mode lists pending applications of employees reporting to it; leave type 0
// means every type.
foreach (LeaveApplicationBrowse objLeave in objApplicationBL.GetLeaveApplications(1, enLeaveDisplayMode.Team, enLeaveStatus.Pending, 0))
{
    Console.WriteLine("Manager sees pending leave " + objLeave.LeaveAppId + ": " + objLeave.EmpName + ", " + objLeave.Leave_Name + " on " + objLeave.LeaveDate);
    lstAction.Add(new LeaveDetailsForAction { LeaveAppId = objLeave.LeaveAppId, Status = enLeaveStatus.Approved });
}
Console.WriteLine("Approved leave: " + objApplicationBL.ActionOnLeave(ref lstAction, out string strRejected));
// The data-access balance query deducts the one approved full day dated this year, so 12 becomes
// 11.
Console.WriteLine("Balance after: " + Balance(objApplicationBL.GetYearlyLeaveDetails(EmpId)));

static string Balance(List<YearlyLeaveDetails> lstLeave)
{
    return string.Join(", ", lstLeave.Select(l => l.LeaveType + " " + l.Balance + " days"));
}
