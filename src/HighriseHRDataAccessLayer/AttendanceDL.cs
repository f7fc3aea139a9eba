/*
 * Returns one employee's Muster rows for Date's calendar month as JSON array text of objects with
 * Muster_date, Sign_In and Sign_Out, sorted by date in the subquery; a month with no rows gives
 * '[]'.
 */
using System;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class AttendanceDL
    {
        public string GetAttendanceDetailByMonth(int EmpId, DateTime Date)
        {
            return Convert.ToString(SqlHelper.ExecuteScalar(
                "SELECT json_group_array(json_object('Muster_date', Muster_date, 'Sign_In', Sign_In, 'Sign_Out', Sign_Out)) " +
                "FROM (SELECT * FROM Muster WHERE Emp_Id = @EmpId AND strftime('%Y-%m', Muster_date) = @Month ORDER BY Muster_date)",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Month", Date.ToString("yyyy-MM"))));
        }
    }
}
