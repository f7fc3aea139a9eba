/*
 * Maps muster, leave, yearly leave balance and version data from ApplicationDL into entity
 * objects, and passes saves and approve or reject actions straight to the data layer. Each read
 * method takes a DataTable from ApplicationDL, builds one entity per row, and returns an empty
 * list when that table is null; CheckVersion has no such null check. The browse methods rewrite
 * dash-separated date text into month/day/year order before handing it on. The constructor must
 * run first, because it sets the static connection string that the data layer reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HighriseHREntity;
using HighriseHRDataAccessLayer;
using System.Data;

namespace HighriseHRBusinessLayer
{
    public class ApplicationBL
    {
        private ApplicationDL applicationDL;

        public ApplicationBL(string ConString)
        {
            // SqlHelper.strConnectionString is static and every business class here assigns it in
            // its constructor, so the most recently constructed object decides which database all
            // later calls use.
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = ConString;
            applicationDL = new HighriseHRDataAccessLayer.ApplicationDL();
        }

        public List<Reason> GetMusterResons()
        {
            return applicationDL.GetMusterResons();
        }

        public List<Reason> GetLeaveResons(int EmpId)
        {
            return applicationDL.GetLeaveResons(EmpId);
        }

        public List<MusterMonthlyDetails> GetMusterOfMonth(int EmpId, DateTime CurDate, int PrevNumberOfMonths)
        {
            List<MusterMonthlyDetails> lstMusterMonthlyDetails = new List<MusterMonthlyDetails>();
            // The data layer may return null, in which case the loop is skipped and the caller
            // gets an empty list.
            DataTable dt = applicationDL.GetMusterOfMonth(EmpId, CurDate, PrevNumberOfMonths);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    MusterMonthlyDetails objMusterMonthlyDetails = new MusterMonthlyDetails();
                    // The time part is dropped, and "d/M/yyyy" writes day and month without
                    // leading zeros, so day 5 of month 3 appears as "5/3/" followed by the
                    // four-digit year.
                    objMusterMonthlyDetails.Date = Convert.ToDateTime(dr["Muster_date"]).Date.ToString("d/M/yyyy");
                    // A DBNull column becomes an empty string through ToString, so missing times
                    // reach the caller as "".
                    objMusterMonthlyDetails.InTime = dr["InTime"].ToString();
                    objMusterMonthlyDetails.OutTime = dr["OutTime"].ToString();
                    objMusterMonthlyDetails.ColourCode = dr["ColorCode"].ToString();

                    lstMusterMonthlyDetails.Add(objMusterMonthlyDetails);
                }
            }

            return lstMusterMonthlyDetails;
        }
        public int SaveMusterApplication(MusterApplication MusterApp)
        {
            return applicationDL.SaveMusterApplication(MusterApp);
        }

        public int SaveLeaveApplication(LeaveApplication LeaveApp)
        {
            return applicationDL.SaveLeaveApplication(LeaveApp);
        }

        public List<YearlyLeaveDetails> GetYearlyLeaveDetails(int EmpId)
        {
            List<YearlyLeaveDetails> lstLeaveDetails = new List<YearlyLeaveDetails>();
            DataTable dt = applicationDL.GetYearlyLeaveDetails(EmpId);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    YearlyLeaveDetails obj = new YearlyLeaveDetails();
                    obj.LeaveType = dr["Leave_Name"].ToString();
                    obj.Balance = Convert.ToDouble(dr["Balanced"]);

                    lstLeaveDetails.Add(obj);
                }
            }
            return lstLeaveDetails;
        }

        public List<MusterApplicationBrowse> GetMusterApplications(int EmpId, enMusterDisplayMode musterDisplayMode, enMusterStatus musterStatus)
        {
            List<MusterApplicationBrowse> lstMusterApplicationBrowse = new List<MusterApplicationBrowse>();
            DataTable dt = applicationDL.GetMusterApplications(EmpId, musterDisplayMode, musterStatus);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    MusterApplicationBrowse musterApplicationBrowse = new MusterApplicationBrowse();
                    musterApplicationBrowse.EmpName = dr["EmpName"].ToString();
                    musterApplicationBrowse.EmpId = Convert.ToInt32(dr["Emp_Id"]);
                    musterApplicationBrowse.MusterAppId = Convert.ToInt32(dr["MusterApp_Id"]);
                    // Text containing '-' is taken to be in day-month-year order; any other text
                    // is parsed as a DateTime using the current culture.
                    if (dr["MusterApp_Date"].ToString().Contains("-"))
                    {
                        // Only the part before the first space is kept, and its three dash pieces
                        // are reordered, so text shaped "dd-MM-yyyy hh:mm" becomes "MM/dd/yyyy".
                        string[] dateSeprator = dr["MusterApp_Date"].ToString().Split(' ');
                        string[] dateFull = dateSeprator[0].Split('-');
                        string day = dateFull[0];
                        string mon = dateFull[1];
                        string year = dateFull[2];
                        musterApplicationBrowse.MusterEntryDate = mon + "/" + day + "/" + year;
                    }
                    else
                    {
                        // ToShortDateString follows the current culture, so this branch can
                        // produce a different order from the dash branch above.
                        musterApplicationBrowse.MusterEntryDate = Convert.ToDateTime(dr["MusterApp_Date"]).ToShortDateString();
                    }

                    // Same day-month-year rewrite as above.
                    if (dr["Muster_date"].ToString().Contains("-"))
                    {
                        string[] dateSeprator = dr["Muster_date"].ToString().Split(' ');
                        string[] dateFull = dateSeprator[0].Split('-');
                        string day = dateFull[0];
                        string mon = dateFull[1];
                        string year = dateFull[2];
                        musterApplicationBrowse.MusterDate = mon + "/" + day + "/" + year;
                    }
                    else
                    {
                        musterApplicationBrowse.MusterDate = Convert.ToDateTime(dr["Muster_date"]).ToShortDateString();
                    }

                    musterApplicationBrowse.Reason = dr["Reason"].ToString();
                    // Enum.Parse accepts either a member name or its numeric text, and it throws
                    // on a name that enmusterStatus does not define.
                    musterApplicationBrowse.Status = (enMusterStatus)Enum.Parse(typeof(enMusterStatus), dr["Status"].ToString());
                    musterApplicationBrowse.ReasonRemarkDesc = dr["MusterApp_Desc"].ToString().Trim();
                    // When Log_Type equals SignIn, the time comes from Sign_In, and otherwise from
                    // Sign_Out. An empty or DBNull value is turned into null, and
                    // Convert.ToDateTime maps null to DateTime.MinValue, which formats as midnight
                    // ("12:00" with the culture's AM designator).
                    musterApplicationBrowse.time = Convert.ToInt32(dr["Log_Type"]) == (int)enApplicationFor.SignIn ? Convert.ToDateTime(dr["Sign_In"].ToString() == "" ? null : dr["Sign_In"].ToString()).ToString("h:mm tt") : Convert.ToDateTime(dr["Sign_Out"].ToString() == "" ? null : dr["Sign_Out"]).ToString("h:mm tt");
                    // This reads the LogType column, while the time choice above reads Log_Type;
                    // both columns must be present in the row.
                    musterApplicationBrowse.ApplicationFor = (enApplicationFor)Enum.Parse(typeof(enApplicationFor), dr["LogType"].ToString());
                    musterApplicationBrowse.Remark = dr["Remark"].ToString();
                    lstMusterApplicationBrowse.Add(musterApplicationBrowse);
                }
            }

            return lstMusterApplicationBrowse;
        }

        public List<LeaveApplicationBrowse> GetLeaveApplications(int EmpId, enLeaveDisplayMode leaveDisplayMode, enLeaveStatus leaveStatus, int leaveType)
        {
            List<LeaveApplicationBrowse> lstLeaveApplicationBrowse = new List<LeaveApplicationBrowse>();
            DataTable dt = applicationDL.GetLeaveApplications(EmpId, leaveDisplayMode, leaveStatus, leaveType);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    LeaveApplicationBrowse leaveApplicationBrowse = new LeaveApplicationBrowse();
                    leaveApplicationBrowse.LeaveAppId = Convert.ToInt32(dr["LeaveApp_Id"]);
                    // Uses the same dash-based day-month-year rewrite as the muster dates, here
                    // applied to LeaveApp_Date and Leave_Date.
                    if (dr["LeaveApp_Date"].ToString().Contains("-"))
                    {
                        string[] dateSeprator = dr["LeaveApp_Date"].ToString().Split(' ');
                        string[] dateFull = dateSeprator[0].Split('-');
                        string day = dateFull[0];
                        string mon = dateFull[1];
                        string year = dateFull[2];
                        leaveApplicationBrowse.LeaveAppDate = mon + "/" + day + "/" + year;
                    }
                    else
                    {
                        leaveApplicationBrowse.LeaveAppDate = Convert.ToDateTime(dr["LeaveApp_Date"]).ToShortDateString();
                    }
                    leaveApplicationBrowse.LeaveTypeId = Convert.ToInt32(dr["Leave_Type"]);
                    leaveApplicationBrowse.Leave_Name = dr["Leave_Name"].ToString();
                    if (dr["Leave_Date"].ToString().Contains("-"))
                    {
                        string[] dateSeprator = dr["Leave_Date"].ToString().Split(' ');
                        string[] dateFull = dateSeprator[0].Split('-');
                        string day = dateFull[0];
                        string mon = dateFull[1];
                        string year = dateFull[2];
                        leaveApplicationBrowse.LeaveDate = mon + "/" + day + "/" + year;
                    }
                    else
                    {
                        leaveApplicationBrowse.LeaveDate = Convert.ToDateTime(dr["Leave_Date"]).ToShortDateString();
                    }

                    // Unlike the muster browse, Status stays a raw int and is not parsed into an
                    // enum.
                    leaveApplicationBrowse.Status = Convert.ToInt32(dr["Status"]);
                    leaveApplicationBrowse.Reason = dr["Reason"].ToString();
                    leaveApplicationBrowse.ApplicationType = Convert.ToInt32(dr["Appl_Type"]);
                    leaveApplicationBrowse.EmpName = dr["EmpName"].ToString().Trim();
                    leaveApplicationBrowse.ReasonRemarkDesc = dr["Status_Desc"].ToString().Trim();
                    leaveApplicationBrowse.Remark = dr["Remark"].ToString().Trim();
                    lstLeaveApplicationBrowse.Add(leaveApplicationBrowse);
                }
            }

            return lstLeaveApplicationBrowse;
        }

        /// <summary>
        /// The list is passed by ref, so the data layer may change or replace it; the two out
        /// strings carry the approved and rejected employee IDs.
        /// </summary>
        public void ActionOnMuster(ref List<MusterDetailsForAction> lstMusterDetailsForAction, out string strEmpApprovedIds, out string strEmpRejectedIds)
        {
            applicationDL.ActionOnMuster(ref lstMusterDetailsForAction, out strEmpApprovedIds, out strEmpRejectedIds);
        }

        /// <summary>
        /// Returns whatever string the data layer produces, and reports the rejected application
        /// IDs through the out parameter.
        /// </summary>
        public string ActionOnLeave(ref List<LeaveDetailsForAction> lstLeaveDetailsForAction, out string strRejectedAppIds)
        {
            return applicationDL.ActionOnLeave(ref lstLeaveDetailsForAction, out strRejectedAppIds);
        }

        public List<VersionAllDataResponse> CheckVersion(int Module_Id)
        {
            DataTable dt = applicationDL.CheckVersion(Module_Id);
            List<VersionAllDataResponse> lstVersionDataResponse = new List<VersionAllDataResponse>();
            // There is no null check here, so a null table from the data layer throws; each row
            // contributes only its VersionNo.
            foreach (DataRow dr in dt.Rows)
            {
                VersionAllDataResponse objResponse = new VersionAllDataResponse();
                objResponse.Version = dr["VersionNo"].ToString();
                lstVersionDataResponse.Add(objResponse);
            }
            return lstVersionDataResponse;
        }
    }
}
