/*
 * Records attendance and location points. Signin writes the day's Muster row and a TrackLocation
 * point in one batch, both only when the employee's stored Identification equals the one passed,
 * then returns that day's row; GetSigninStatus reads today's row and SaveLocations stores a batch
 * of points. The Identification must first be written by LoginDL.ValidateLogin, or Signin changes
 * nothing and returns an empty table.
 */
using System;
using System.Data;
using HighriseHREntity;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class SigninDL
    {
        public DataTable Signin(int EmpId, double Latitude, double Longitude, string Identification)
        {
            // Uses the current local time and an empty remark.
            return Signin(EmpId, Latitude, Longitude, Identification, DateTime.Now, "");
        }

        // Only from the device stored at login: the day's first call sets Sign_In, a later one Sign_Out.
        public DataTable Signin(int EmpId, double Latitude, double Longitude, string Identification, DateTime TrackDateTime, string Remark)
        {
            // The Muster date is TrackDateTime's calendar date. Every call after the first hits
            // the (Emp_Id, Muster_date) conflict and overwrites Sign_Out with its own time, so the
            // last call wins: 09:00 sets Sign_In, 18:00 sets Sign_Out, and a further 19:00 call
            // would replace it.
            return SqlHelper.ExecuteDataTable(
                "INSERT INTO Muster (Emp_Id, Muster_date, Sign_In) " +
                "SELECT Emp_Id, @Date, @TrackTime FROM Employee WHERE Emp_Id = @EmpId AND Identification = @Identification " +
                "ON CONFLICT (Emp_Id, Muster_date) DO UPDATE SET Sign_Out = excluded.Sign_In; " +
                "INSERT INTO TrackLocation (Emp_Id, TrackTime, Latitude, Longitude, Remark) " +
                "SELECT Emp_Id, @TrackTime, @Latitude, @Longitude, @Remark FROM Employee WHERE Emp_Id = @EmpId AND Identification = @Identification; " +
                "SELECT m.Muster_date, m.Sign_In, m.Sign_Out FROM Muster m JOIN Employee e ON e.Emp_Id = m.Emp_Id " +
                "WHERE m.Emp_Id = @EmpId AND m.Muster_date = @Date AND e.Identification = @Identification",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Identification", Identification),
                new SqliteParameter("@Date", TrackDateTime.ToString("yyyy-MM-dd")),
                new SqliteParameter("@TrackTime", TrackDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SqliteParameter("@Latitude", Latitude),
                new SqliteParameter("@Longitude", Longitude),
                new SqliteParameter("@Remark", Remark));
        }

        public DataSet GetSigninStatus(int EmpId)
        {
            // An empty table means no Muster row exists for today.
            return SqlHelper.ExecuteDataset(
                "SELECT Sign_In, Sign_Out FROM Muster WHERE Emp_Id = @EmpId AND Muster_date = @Date",
                new SqliteParameter("@EmpId", EmpId),
                new SqliteParameter("@Date", DateTime.Today.ToString("yyyy-MM-dd")));
        }

        public void SaveLocations(EmpLocations trackLocDtl)
        {
            // One INSERT per point, each on its own connection and without the Identification
            // check; TrackDateTime is stored as given and Description goes into LocationName.
            foreach (TrackLocationDetails objLocation in trackLocDtl.lstLocations)
            {
                SqlHelper.ExecuteNonQuery(
                    "INSERT INTO TrackLocation (Emp_Id, TrackTime, Latitude, Longitude, Remark, LocationName) " +
                    "VALUES (@EmpId, @TrackTime, @Latitude, @Longitude, @Remark, @LocationName)",
                    new SqliteParameter("@EmpId", trackLocDtl.EmpId),
                    new SqliteParameter("@TrackTime", objLocation.TrackDateTime),
                    new SqliteParameter("@Latitude", objLocation.Latitude),
                    new SqliteParameter("@Longitude", objLocation.Longitude),
                    new SqliteParameter("@Remark", objLocation.Remark),
                    new SqliteParameter("@LocationName", objLocation.Description));
            }
        }
    }
}
