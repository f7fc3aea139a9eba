/*
 * enApplicationFor starts at 1 and is stored as Log_Type; the status enums are stored as 0 to 2 in
 * Status columns; the display modes and execute type pick which column a query filters on.
 */
namespace HighriseHREntity
{
    public enum enApplicationFor
    {
        SignIn = 1,
        SignOut = 2
    }

    public enum enMusterStatus
    {
        Pending,
        Approved,
        Rejected
    }

    public enum enLeaveStatus
    {
        Pending,
        Approved,
        Rejected
    }

    public enum enMusterDisplayMode
    {
        Self,
        Team
    }

    public enum enLeaveDisplayMode
    {
        Self,
        Team
    }

    public enum EmployeeFirebaseIdExecuteType
    {
        Employee,
        ReportingManager
    }
}
