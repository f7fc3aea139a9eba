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
        /// The data layer result is discarded, and this always returns an empty string.
        /// </summary>
        public string GetAttendanceDetailByMonth(int EmpId, DateTime Date)
        {
            attDL.GetAttendanceDetailByMonth(EmpId, Date);
            return "";
        }
    }
}
