/*
 * Reads one employee's tracked points and muster times for a day, and the named places of a group.
 * Both day methods share one two-statement query returning a DataSet whose first table holds the
 * points in time order and whose second holds that day's Muster row; they differ in the extra
 * column read and in whether a viewer is checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HighriseHREntity;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class LocationDL
    {
        public DataSet GetLocationDetailsByEmp(int EmpId, int Emp_Id_Viewer, DateTime Date)
        {
            return GetDayLocations(EmpId, Emp_Id_Viewer, Date, "Remark");
        }

        public DataSet GetAllLocationDetailsByEmp(int EmpId, DateTime Date)
        {
            // A null viewer makes the viewer check pass, and LocationName is read instead of
            // Remark.
            return GetDayLocations(EmpId, null, Date, "LocationName");
        }

        public List<LocationAttendance> GetLocationList(int Guid)
        {
            DataTable dt = SqlHelper.ExecuteDataTable(
                "SELECT LocationName, Latitude, Longitude FROM Location WHERE Guid = @Guid",
                new SqliteParameter("@Guid", Guid));
            List<LocationAttendance> lstLocations = new List<LocationAttendance>();
            foreach (DataRow dr in dt.Rows)
            {
                lstLocations.Add(new LocationAttendance
                {
                    LocationName = dr["LocationName"].ToString(),
                    Latitude = Convert.ToDouble(dr["Latitude"]),
                    Longitude = Convert.ToDouble(dr["Longitude"])
                });
            }
            return lstLocations;
        }

        // Empty tables unless the viewer is the employee or the reporting manager; a null viewer sees all.
        private DataSet GetDayLocations(int EmpId, int? Emp_Id_Viewer, DateTime Date, string strColumn)
        {
            // The same condition guards both statements, so a viewer who is neither the employee
            // nor its manager gets two empty tables. strColumn is spliced into the SQL text, so
            // only the two names passed by the callers reach it.
            const string strViewer = "(@Viewer IS NULL OR @Viewer IN (e.Emp_Id, e.Reporting_Emp_Id))";
            return SqlHelper.ExecuteDataset(
                "SELECT t.SrNo, t.TrackTime, t.Latitude, t.Longitude, t." + strColumn + " FROM TrackLocation t JOIN Employee e ON e.Emp_Id = t.Emp_Id " +
                "WHERE t.Emp_Id = @EmpId AND date(t.TrackTime) = @Date AND " + strViewer + " ORDER BY t.TrackTime; " +
                "SELECT m.Sign_In, m.Sign_Out FROM Muster m JOIN Employee e ON e.Emp_Id = m.Emp_Id " +
                "WHERE m.Emp_Id = @EmpId AND m.Muster_date = @Date AND " + strViewer,
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Viewer", Emp_Id_Viewer),
                new SqliteParameter("@Date", Date.ToString("yyyy-MM-dd")));
        }
    }
}
