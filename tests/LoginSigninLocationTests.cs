/*
 * Exercises the business-layer classes end to end against the seeded database that TestDatabase
 * builds fresh for each test, so every test starts with employee 2 having password "e-pass" and no
 * device. The login and sign-in tests chain their calls: a successful ValidateLogin stores the
 * device and push id, and later Signin and employee lookups read those values back. The attendance
 * and location tests add Muster and TrackLocation rows with Exec, then check which rows the
 * queries keep and in what order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HighriseHREntity;
using Xunit;

namespace HighriseHRBusinessLayer.Tests
{
    public class LoginSigninLocationTests : TestDatabase
    {
        [Fact]
        public void LoginStoresDeviceAndWrongPasswordGivesNoRow()
        {
            LoginBL objLoginBL = new LoginBL(ConString);
            // A wrong password comes back as an empty table, not as an exception.
            Assert.Equal(0, objLoginBL.ValidateLogin("eli", "wrong", "ORG", "dev-2", "push-2").Rows.Count);
            Assert.Equal("Eli Employee", objLoginBL.ValidateLogin("eli", "e-pass", "ORG", "dev-2", "push-2").Rows[0]["EmpName"]);
            // The push id passed to the successful login is now stored on employee 2, whose seeded
            // value was NULL.
            Assert.Equal("push-2", new EmployeeBL(ConString).GetEmployeeFireBaseId(2).FireBaseId);
        }

        [Fact]
        public void ChangePasswordNeedsTheOldPassword()
        {
            LoginBL objLoginBL = new LoginBL(ConString);
            // ChangePassword returns 0 when the old password does not match and 1 when the change
            // is made.
            Assert.Equal(0, objLoginBL.ChangePassword("eli", "wrong", "new"));
            Assert.Equal(1, objLoginBL.ChangePassword("eli", "e-pass", "new"));
            // A null push id does not stop the login from succeeding.
            Assert.Equal(1, objLoginBL.ValidateLogin("eli", "new", "ORG", "dev-2", null).Rows.Count);
        }

        [Fact]
        public void SigninThenSignoutOnlyFromTheLoggedInDevice()
        {
            new LoginBL(ConString).ValidateLogin("eli", "e-pass", "ORG", "dev-2", null);
            SigninBL objSigninBL = new SigninBL(ConString);
            // Before any sign-in, the status query returns no rows.
            Assert.Equal(0, objSigninBL.GetSigninStatus(2).Tables[0].Rows.Count);
            Assert.Equal(DBNull.Value, objSigninBL.Signin(2, 1, 2, "dev-2", DateTime.Today.AddHours(9), "in").Rows[0]["Sign_Out"]);
            // A Signin from a device other than the one bound by the login is refused with an
            // empty table.
            Assert.Equal(0, objSigninBL.Signin(2, 1, 2, "other-device").Rows.Count);
            DataRow dr = objSigninBL.Signin(2, 1, 2, "dev-2").Rows[0];
            // The second Signin from dev-2 closes the open record: Sign_In keeps the 09:00 given
            // earlier, and Sign_Out gets a time on today.
            Assert.Equal($"{Today} 09:00:00", dr["Sign_In"]);
            Assert.StartsWith(Today, dr["Sign_Out"].ToString());
            Assert.Equal(dr["Sign_Out"], objSigninBL.GetSigninStatus(2).Tables[0].Rows[0]["Sign_Out"]);
            // After the sign-in and sign-out, employee 2 has two tracked locations for today.
            Assert.Equal(2, new LocationBL(ConString).GetAllLocationDetailsByEmp(2, DateTime.Today).lstLocations.Count);
        }

        [Fact]
        public void AttendanceDetailOfAMonth()
        {
            // Only employee 2's two March rows should match; the April row and employee 3's row
            // fall outside the query.
            Exec("INSERT INTO Muster VALUES (2, '2026-03-09', NULL, NULL), (2, '2026-03-07', '2026-03-07 09:00', NULL), (2, '2026-04-01', NULL, NULL), (3, '2026-03-08', NULL, NULL)");
            AttendanceBL objAttendanceBL = new AttendanceBL(ConString);
            // Rows come back as a JSON array ordered by date, so the 07th comes before the 09th
            // even though it was inserted second, and missing times become null.
            Assert.Equal("[{\"Muster_date\":\"2026-03-07\",\"Sign_In\":\"2026-03-07 09:00\",\"Sign_Out\":null},{\"Muster_date\":\"2026-03-09\",\"Sign_In\":null,\"Sign_Out\":null}]",
                objAttendanceBL.GetAttendanceDetailByMonth(2, new DateTime(2026, 3, 15)));
            // A month with no rows yields "[]".
            Assert.Equal("[]", objAttendanceBL.GetAttendanceDetailByMonth(2, new DateTime(2026, 5, 1)));
        }

        [Fact]
        public void SavedLocationsOfOneDayInTimeOrder()
        {
            EmpLocations objEmpLocations = new EmpLocations { EmpId = 3, lstLocations = new List<TrackLocationDetails>() };
            // The times are out of order and one falls in 2020, which checks both the filter by
            // day and the sort.
            foreach (string strTime in new[] { $"{Today} 11:00:00", $"{Today} 10:00:00", "2020-01-01 10:00:00" })
            {
                objEmpLocations.lstLocations.Add(new TrackLocationDetails { TrackDateTime = strTime, Description = strTime });
            }
            new SigninBL(ConString).SaveLocations(objEmpLocations);
            MusterWithLocation objMWL = new LocationBL(ConString).GetAllLocationDetailsByEmp(3, DateTime.Today);
            // The 2020 entry is dropped, and the two entries from today come back earliest first.
            Assert.Equal(new[] { $"{Today} 10:00:00", $"{Today} 11:00:00" }, objMWL.lstLocations.Select(l => l.Description));
        }

        [Fact]
        public void DayOnTheMapOnlyForSelfOrManager()
        {
            Exec($"INSERT INTO TrackLocation VALUES (1, 2, '{Today} 09:00:00', 1, 2, 'signed in', 'Office'); INSERT INTO Muster VALUES (2, '{Today}', '{Today} 09:00:00', '{Today} 18:00:00')");
            LocationBL objLocationBL = new LocationBL(ConString);
            // Viewer 2 is the employee and viewer 1 is the manager; both get the day's location
            // and sign-out time.
            foreach (int Viewer in new[] { 2, 1 })
            {
                MusterWithLocation objMWL = objLocationBL.GetLocationDetailsByEmp(2, Viewer, DateTime.Today);
                Assert.Equal("signed in", Assert.Single(objMWL.lstLocations).Remark);
                Assert.Equal($"{Today} 18:00:00", objMWL.SignOut);
            }
            // Employee 3 has the same manager but is neither the employee nor the manager, so the
            // result has no locations and a SignOut of "00:00".
            MusterWithLocation objOther = objLocationBL.GetLocationDetailsByEmp(2, 3, DateTime.Today);
            Assert.Null(objOther.lstLocations);
            Assert.Equal("00:00", objOther.SignOut);
        }

        [Fact]
        public void LocationListByGuid()
        {
            LocationBL objLocationBL = new LocationBL(ConString);
            // Id 7 matches the seeded Office location; id 8 matches no location.
            Assert.Equal(72.87, Assert.Single(objLocationBL.GetLocationList(7)).Longitude);
            Assert.Empty(objLocationBL.GetLocationList(8));
        }
    }
}
