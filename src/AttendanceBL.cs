using System;
using HighriseHRDataAccessLayer;
using HighriseHREntity;

namespace HighriseHRBusinessLayer
{
    /// <summary>
    /// Sets the shared static connection string the same way the other business classes do.
    /// </summary>
    public class AttendanceBL
    {
        private AttendanceDL attDL;
        public AttendanceBL(string ConString)
        {
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = ConString;
            attDL = new HighriseHRDataAccessLayer.AttendanceDL();
        }
        /// <summary>
        /// Returns the employee's Muster rows of Date's month as JSON text, "[]" when none.
        /// </summary>
        public string GetAttendanceDetailByMonth(int EmpId, DateTime Date)
        {
            return attDL.GetAttendanceDetailByMonth(EmpId, Date);
        }
    }
}
