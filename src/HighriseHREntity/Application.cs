/*
 * Data carriers for muster and leave applications, reasons, monthly muster days, yearly balances,
 * approval actions and the app version. The base application types hold what is saved, the Browse
 * subclasses add what a listing returns, and each ForAction object carries one approve or reject
 * decision with an optional remark.
 */
namespace HighriseHREntity
{
    public class Reason
    {
        public int ReasonId { get; set; }
        public string ReasonName { get; set; }
    }

    public class MusterMonthlyDetails
    {
        public string Date { get; set; }
        public string InTime { get; set; }
        public string OutTime { get; set; }
        public string ColourCode { get; set; }
    }

    public class MusterApplication
    {
        public int EmpId { get; set; }
        /// <summary>
        /// 'yyyy-MM-dd' text; ActionOnMuster copies it into Muster, where the month query compares
        /// dates as strings.
        /// </summary>
        public string MusterDate { get; set; }
        public int ReasonId { get; set; }
        public enApplicationFor ApplicationFor { get; set; }
        /// <summary>
        /// 'HH:mm' text; ActionOnMuster prefixes the date and appends ':00' to build the Muster
        /// time.
        /// </summary>
        public string time { get; set; }
        public string Remark { get; set; }
    }

    public class MusterApplicationBrowse : MusterApplication
    {
        public string EmpName { get; set; }
        public int MusterAppId { get; set; }
        public string MusterEntryDate { get; set; }
        public string Reason { get; set; }
        public enMusterStatus Status { get; set; }
        public string ReasonRemarkDesc { get; set; }
    }

    public class LeaveApplication
    {
        public int EmpId { get; set; }
        public int LeaveTypeId { get; set; }
        public string LeaveDate { get; set; }
        /// <summary>
        /// A value of 2 counts as half a day in the yearly balance; any other value counts as a
        /// full day.
        /// </summary>
        public int ApplicationType { get; set; }
        public string Reason { get; set; }
        public string Remark { get; set; }
    }

    public class LeaveApplicationBrowse : LeaveApplication
    {
        public int LeaveAppId { get; set; }
        public string LeaveAppDate { get; set; }
        public string Leave_Name { get; set; }
        /// <summary>
        /// Holds the stored int status, not enLeaveStatus.
        /// </summary>
        public int Status { get; set; }
        public string EmpName { get; set; }
        public string ReasonRemarkDesc { get; set; }
    }

    public class YearlyLeaveDetails
    {
        public string LeaveType { get; set; }
        public double Balance { get; set; }
    }

    public class MusterDetailsForAction
    {
        public int MusterAppId { get; set; }
        public enMusterStatus Status { get; set; }
        public string Remark { get; set; }
    }

    public class LeaveDetailsForAction
    {
        public int LeaveAppId { get; set; }
        public enLeaveStatus Status { get; set; }
        public string Remark { get; set; }
    }

    public class VersionAllDataResponse
    {
        public string Version { get; set; }
    }
}
