/*
 * Reads and writes muster and leave applications through SqlHelper, one SQL statement or batch per
 * call. Applications are saved with their owner, listed either by applicant or by the applicant's
 * reporting manager and filtered by status, then acted on in a batch: the status is written back
 * and, for approved muster applications, the time is merged into that day's Muster row. Statuses
 * and log types are stored as the enums' int values and dates as 'yyyy-MM-dd' text. Leave balances
 * are computed on read from approved applications, so they change only after ActionOnLeave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HighriseHREntity;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class ApplicationDL
    {
        public List<Reason> GetMusterResons()
        {
            return GetReasons("SELECT Reason_Id, Reason FROM Reason ORDER BY Reason_Id");
        }

        /// <summary>
        /// Only leave types with a LeaveBalance row for this employee are returned; the aliases
        /// rename the columns to Reason_Id and Reason so the shared GetReasons mapper can read
        /// them.
        /// </summary>
        public List<Reason> GetLeaveResons(int EmpId)
        {
            return GetReasons(
                "SELECT t.Leave_Type AS Reason_Id, t.Leave_Name AS Reason FROM LeaveType t " +
                "JOIN LeaveBalance b ON b.Leave_Type = t.Leave_Type WHERE b.Emp_Id = @EmpId ORDER BY t.Leave_Type",
                new SqliteParameter("@EmpId", EmpId));
        }

        public DataTable GetMusterOfMonth(int EmpId, DateTime CurDate, int PrevNumberOfMonths)
        {
            // The window starts on the first of CurDate's month, moved back PrevNumberOfMonths,
            // and ends on CurDate inclusive. For CurDate 2026-03-31 and 1 the range is 2026-02-01
            // to 2026-03-31; with 0 it is 2026-03-01 to 2026-03-31.
            DateTime FromDate = new DateTime(CurDate.Year, CurDate.Month, 1).AddMonths(-PrevNumberOfMonths);
            // Missing times come back as empty strings, and strftime keeps only hour and minute,
            // so the date part of a stored time is ignored. ColorCode is one code when both times
            // are set, another when only Sign_In is set, and empty otherwise.
            return SqlHelper.ExecuteDataTable(
                "SELECT Muster_date, ifnull(strftime('%H:%M', Sign_In), '') AS InTime, ifnull(strftime('%H:%M', Sign_Out), '') AS OutTime, " +
                "CASE WHEN Sign_In IS NOT NULL AND Sign_Out IS NOT NULL THEN '#008000' WHEN Sign_In IS NOT NULL THEN '#FFA500' ELSE '' END AS ColorCode " +
                "FROM Muster WHERE Emp_Id = @EmpId AND Muster_date BETWEEN @FromDate AND @ToDate ORDER BY Muster_date",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@FromDate", FromDate.ToString("yyyy-MM-dd")),
                new SqliteParameter("@ToDate", CurDate.ToString("yyyy-MM-dd")));
        }

        public int SaveMusterApplication(MusterApplication MusterApp)
        {
            // The single time string goes to Sign_In for a sign-in application and to Sign_Out
            // otherwise, leaving the other column NULL; ActionOnMuster relies on that NULL to keep
            // the day's existing value.
            bool blnSignIn = MusterApp.ApplicationFor == enApplicationFor.SignIn;
            return Convert.ToInt32(SqlHelper.ExecuteScalar(
                "INSERT INTO MusterApp (Emp_Id, MusterApp_Date, Muster_date, Reason_Id, Log_Type, Sign_In, Sign_Out, Remark) " +
                "VALUES (@EmpId, datetime('now', 'localtime'), @MusterDate, @ReasonId, @LogType, @SignIn, @SignOut, @Remark) RETURNING MusterApp_Id",
                new SqliteParameter("@EmpId", MusterApp.EmpId),
                new SqliteParameter("@MusterDate", MusterApp.MusterDate),
                new SqliteParameter("@ReasonId", MusterApp.ReasonId),
                new SqliteParameter("@LogType", (int)MusterApp.ApplicationFor),
                new SqliteParameter("@SignIn", blnSignIn ? MusterApp.time : null),
                new SqliteParameter("@SignOut", blnSignIn ? null : MusterApp.time),
                new SqliteParameter("@Remark", MusterApp.Remark)));
        }

        public int SaveLeaveApplication(LeaveApplication LeaveApp)
        {
            // LeaveApp_Date is stamped by SQLite in local time, and RETURNING yields the new
            // LeaveApp_Id.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(
                "INSERT INTO LeaveApp (Emp_Id, LeaveApp_Date, Leave_Type, Leave_Date, Appl_Type, Reason, Remark) " +
                "VALUES (@EmpId, datetime('now', 'localtime'), @LeaveType, @LeaveDate, @ApplType, @Reason, @Remark) RETURNING LeaveApp_Id",
                new SqliteParameter("@EmpId", LeaveApp.EmpId),
                new SqliteParameter("@LeaveType", LeaveApp.LeaveTypeId),
                new SqliteParameter("@LeaveDate", LeaveApp.LeaveDate),
                new SqliteParameter("@ApplType", LeaveApp.ApplicationType),
                new SqliteParameter("@Reason", LeaveApp.Reason),
                new SqliteParameter("@Remark", LeaveApp.Remark)));
        }

        public DataTable GetYearlyLeaveDetails(int EmpId)
        {
            // Each type's balance is the yearly allowance minus approved leave dated in the
            // current calendar year, with Appl_Type 2 counted as half a day and any other type as
            // a full day; ifnull makes no approved leave count as zero used. With 12 days, one
            // approved full day and one approved half day give 10.5.
            return SqlHelper.ExecuteDataTable(
                "SELECT t.Leave_Name, b.Yearly - ifnull((SELECT sum(CASE WHEN a.Appl_Type = 2 THEN 0.5 ELSE 1 END) FROM LeaveApp a " +
                "WHERE a.Emp_Id = b.Emp_Id AND a.Leave_Type = b.Leave_Type AND a.Status = @Approved AND strftime('%Y', a.Leave_Date) = @Year), 0) AS Balanced " +
                "FROM LeaveBalance b JOIN LeaveType t ON t.Leave_Type = b.Leave_Type WHERE b.Emp_Id = @EmpId ORDER BY t.Leave_Type",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Approved", (int)enLeaveStatus.Approved),
                new SqliteParameter("@Year", DateTime.Today.ToString("yyyy")));
        }

        public DataTable GetMusterApplications(int EmpId, enMusterDisplayMode musterDisplayMode, enMusterStatus musterStatus)
        {
            // Self matches applications the employee made; Team matches those whose applicant
            // reports to EmpId. Only one of these two fixed column names is spliced into the SQL,
            // and the LEFT JOIN keeps applications whose reason is missing.
            string strOwner = musterDisplayMode == enMusterDisplayMode.Self ? "a.Emp_Id" : "e.Reporting_Emp_Id";
            return SqlHelper.ExecuteDataTable(
                "SELECT e.EmpName, a.Emp_Id, a.MusterApp_Id, strftime('%d-%m-%Y %H:%M', a.MusterApp_Date) AS MusterApp_Date, " +
                "strftime('%d-%m-%Y', a.Muster_date) AS Muster_date, r.Reason, a.Status, a.MusterApp_Desc, a.Log_Type, a.Log_Type AS LogType, " +
                "a.Sign_In, a.Sign_Out, a.Remark FROM MusterApp a JOIN Employee e ON e.Emp_Id = a.Emp_Id LEFT JOIN Reason r ON r.Reason_Id = a.Reason_Id " +
                "WHERE " + strOwner + " = @EmpId AND a.Status = @Status ORDER BY a.MusterApp_Id",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Status", (int)musterStatus));
        }

        public DataTable GetLeaveApplications(int EmpId, enLeaveDisplayMode leaveDisplayMode, enLeaveStatus leaveStatus, int leaveType)
        {
            // Same Self and Team rule as for muster; a leaveType of 0 turns the type filter off,
            // any other value keeps only that type.
            string strOwner = leaveDisplayMode == enLeaveDisplayMode.Self ? "a.Emp_Id" : "e.Reporting_Emp_Id";
            return SqlHelper.ExecuteDataTable(
                "SELECT a.LeaveApp_Id, strftime('%d-%m-%Y %H:%M', a.LeaveApp_Date) AS LeaveApp_Date, a.Leave_Type, t.Leave_Name, " +
                "strftime('%d-%m-%Y', a.Leave_Date) AS Leave_Date, a.Status, a.Reason, a.Appl_Type, e.EmpName, a.Status_Desc, a.Remark " +
                "FROM LeaveApp a JOIN Employee e ON e.Emp_Id = a.Emp_Id LEFT JOIN LeaveType t ON t.Leave_Type = a.Leave_Type " +
                "WHERE " + strOwner + " = @EmpId AND a.Status = @Status AND (@LeaveType = 0 OR a.Leave_Type = @LeaveType) ORDER BY a.LeaveApp_Id",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Status", (int)leaveStatus),
                new SqliteParameter("@LeaveType", leaveType));
        }

        // An approved application puts its time into that day's Muster row.
        public void ActionOnMuster(ref List<MusterDetailsForAction> lstMusterDetailsForAction, out string strEmpApprovedIds, out string strEmpRejectedIds)
        {
            List<string> lstApproved = new List<string>();
            List<string> lstRejected = new List<string>();
            foreach (MusterDetailsForAction objAction in lstMusterDetailsForAction)
            {
                // The INSERT copies the application's times into Muster only when the requested
                // status is Approved; a NULL time stays NULL after concatenation, so ifnull on
                // conflict keeps the day's value. An approved sign-out of '18:30' on 2026-03-07
                // over a 09:00 sign-in sets Sign_Out to '2026-03-07 18:30:00' and keeps Sign_In.
                // The UPDATE then writes status and remark for any status, and its RETURNING
                // Emp_Id is the scalar; an unknown id gives null, which Convert.ToString turns
                // into an empty string.
                string EmpId = Convert.ToString(SqlHelper.ExecuteScalar(
                    "INSERT INTO Muster (Emp_Id, Muster_date, Sign_In, Sign_Out) " +
                    "SELECT Emp_Id, Muster_date, Muster_date || ' ' || Sign_In || ':00', Muster_date || ' ' || Sign_Out || ':00' " +
                    "FROM MusterApp WHERE MusterApp_Id = @MusterAppId AND @Status = @Approved " +
                    "ON CONFLICT (Emp_Id, Muster_date) DO UPDATE SET Sign_In = ifnull(excluded.Sign_In, Sign_In), Sign_Out = ifnull(excluded.Sign_Out, Sign_Out); " +
                    "UPDATE MusterApp SET Status = @Status, MusterApp_Desc = @Remark WHERE MusterApp_Id = @MusterAppId RETURNING Emp_Id",
                    new SqliteParameter("@MusterAppId", objAction.MusterAppId),
                    new SqliteParameter("@Status", (int)objAction.Status),
                    new SqliteParameter("@Approved", (int)enMusterStatus.Approved),
                    new SqliteParameter("@Remark", objAction.Remark)));
                // Pending actions still update the row but go in neither list; the lists hold
                // employee ids, so one employee can appear more than once.
                if (objAction.Status == enMusterStatus.Approved)
                {
                    lstApproved.Add(EmpId);
                }
                else if (objAction.Status == enMusterStatus.Rejected)
                {
                    lstRejected.Add(EmpId);
                }
            }
            strEmpApprovedIds = string.Join(",", lstApproved);
            strEmpRejectedIds = string.Join(",", lstRejected);
        }

        public string ActionOnLeave(ref List<LeaveDetailsForAction> lstLeaveDetailsForAction, out string strRejectedAppIds)
        {
            List<int> lstApproved = new List<int>();
            List<int> lstRejected = new List<int>();
            foreach (LeaveDetailsForAction objAction in lstLeaveDetailsForAction)
            {
                // Only status and remark change; the balance drop comes from GetYearlyLeaveDetails
                // counting Approved rows.
                SqlHelper.ExecuteNonQuery(
                    "UPDATE LeaveApp SET Status = @Status, Status_Desc = @Remark WHERE LeaveApp_Id = @LeaveAppId",
                    new SqliteParameter("@LeaveAppId", objAction.LeaveAppId),
                    new SqliteParameter("@Status", (int)objAction.Status),
                    new SqliteParameter("@Remark", objAction.Remark));
                // Unlike ActionOnMuster, these lists hold application ids, not employee ids.
                if (objAction.Status == enLeaveStatus.Approved)
                {
                    lstApproved.Add(objAction.LeaveAppId);
                }
                else if (objAction.Status == enLeaveStatus.Rejected)
                {
                    lstRejected.Add(objAction.LeaveAppId);
                }
            }
            strRejectedAppIds = string.Join(",", lstRejected);
            return string.Join(",", lstApproved);
        }

        /// <summary>
        /// An unknown module gives an empty table.
        /// </summary>
        public DataTable CheckVersion(int Module_Id)
        {
            return SqlHelper.ExecuteDataTable(
                "SELECT VersionNo FROM AppVersion WHERE Module_Id = @Module_Id",
                new SqliteParameter("@Module_Id", Module_Id));
        }

        /// <summary>
        /// Both reason queries must name their columns Reason_Id and Reason; an empty result gives
        /// an empty list.
        /// </summary>
        private List<Reason> GetReasons(string CommandText, params SqliteParameter[] Parameters)
        {
            List<Reason> lstReason = new List<Reason>();
            foreach (DataRow dr in SqlHelper.ExecuteDataTable(CommandText, Parameters).Rows)
            {
                lstReason.Add(new Reason { ReasonId = Convert.ToInt32(dr["Reason_Id"]), ReasonName = dr["Reason"].ToString() });
            }
            return lstReason;
        }
    }
}
