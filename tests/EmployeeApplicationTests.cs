/*
 * xUnit facts that drive the business-layer classes with the base class's ConString and add
 * fixture rows through its Exec helper. They check reporting links, push-id lookups, reason lists,
 * the muster window and colour codes, listing by owner and type, yearly balances, the effects of
 * approving and rejecting, and the version lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HighriseHREntity;
using Xunit;

namespace HighriseHRBusinessLayer.Tests
{
    public class EmployeeApplicationTests : TestDatabase
    {
        [Fact]
        public void ReportingManagersAndTeam()
        {
            EmployeeBL objEmployeeBL = new EmployeeBL(ConString);
            // Employee 2 has one manager, employee 1 has none so the join finds nothing, and
            // employee 1's direct reports come back in Emp_Id order.
            Assert.Equal("Maya", Assert.Single(objEmployeeBL.GetReportingManagers(2)).EmpName);
            Assert.Empty(objEmployeeBL.GetReportingManagers(1));
            Assert.Equal(new[] { 2, 3 }, objEmployeeBL.GetEmployeesByEmpId(1).Select(e => e.EmpId));
        }

        [Fact]
        public void PushIds()
        {
            EmployeeBL objEmployeeBL = new EmployeeBL(ConString);
            // Two employees hold push ids; employee 2 has none, so the single lookup returns null.
            Assert.Equal(2, objEmployeeBL.GetEmployeeFireBaseId().Tables[0].Rows.Count);
            Assert.Equal("push-3", objEmployeeBL.GetEmployeeFireBaseId(3).FireBaseId);
            Assert.Null(objEmployeeBL.GetEmployeeFireBaseId(2));
            Assert.Equal(new[] { "push-1", "push-3" }, objEmployeeBL.GetEmployeeFireBaseId(EmployeeFirebaseIdExecuteType.Employee, "1,3"));
            // '2,3' maps to one shared manager, and the IN subquery returns that manager's id
            // once.
            Assert.Equal(new[] { "push-1" }, objEmployeeBL.GetEmployeeFireBaseId(EmployeeFirebaseIdExecuteType.ReportingManager, "2,3"));
        }

        [Fact]
        public void MusterReasonsAndLeaveTypesOfAnEmployee()
        {
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            Assert.Equal("Forgot to sign in", Assert.Single(objApplicationBL.GetMusterResons()).ReasonName);
            // Leave types come only from the employee's LeaveBalance rows, so employee 3 has a
            // single one.
            Assert.Equal(new[] { "Casual", "Sick" }, objApplicationBL.GetLeaveResons(2).Select(r => r.ReasonName));
            Assert.Single(objApplicationBL.GetLeaveResons(3));
        }

        [Fact]
        public void MusterOfMonthsWithColourCodes()
        {
            DateTime dtFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            // The first row opens the one-month window, the second lies a day before it and must
            // be left out, and today's row has both times. The 2000 date in the first Sign_In is
            // ignored because only hour and minute are read.
            Exec($"INSERT INTO Muster VALUES (2, '{dtFrom:yyyy-MM-dd}', '2000-01-01 09:05:00', NULL), (2, '{dtFrom.AddDays(-1):yyyy-MM-dd}', '', NULL), " +
                $"(2, '{Today}', '{Today} 09:00:00', '{Today} 18:15:00')");
            List<MusterMonthlyDetails> lstMuster = new ApplicationBL(ConString).GetMusterOfMonth(2, DateTime.Today, 1);
            Assert.Equal(dtFrom.ToString("d/M/yyyy"), lstMuster[0].Date);
            Assert.Equal(new[] { "09:05", "", "#FFA500", "18:15", "#008000" }, new[] { lstMuster[0].InTime, lstMuster[0].OutTime, lstMuster[0].ColourCode, lstMuster[1].OutTime, lstMuster[1].ColourCode });
        }

        [Fact]
        public void MusterApplicationsSelfAndTeam()
        {
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            // A sign-out application puts '18:30' in Sign_Out; the test expects the listed time to
            // start with '6:30' and the date as MM/dd/yyyy.
            int MusterAppId = objApplicationBL.SaveMusterApplication(new MusterApplication { EmpId = 2, MusterDate = "2026-03-07", ReasonId = 1, ApplicationFor = enApplicationFor.SignOut, time = "18:30" });
            MusterApplicationBrowse objApp = Assert.Single(objApplicationBL.GetMusterApplications(1, enMusterDisplayMode.Team, enMusterStatus.Pending));
            Assert.Equal(new[] { MusterAppId.ToString(), "03/07/2026", "Forgot to sign in" }, new[] { objApp.MusterAppId.ToString(), objApp.MusterDate, objApp.Reason });
            Assert.StartsWith("6:30", objApp.time);
            Assert.Single(objApplicationBL.GetMusterApplications(2, enMusterDisplayMode.Self, enMusterStatus.Pending));
            Assert.Empty(objApplicationBL.GetMusterApplications(1, enMusterDisplayMode.Team, enMusterStatus.Approved));
        }

        [Fact]
        public void LeaveApplicationsByType()
        {
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            objApplicationBL.SaveLeaveApplication(new LeaveApplication { EmpId = 2, LeaveTypeId = 1, LeaveDate = "2026-03-07", ApplicationType = 2 });
            int LeaveAppId = objApplicationBL.SaveLeaveApplication(new LeaveApplication { EmpId = 3, LeaveTypeId = 2, LeaveDate = "2026-03-09", ApplicationType = 1 });
            // Type 2 picks only the second application; type 0 in the next check returns both.
            LeaveApplicationBrowse objApp = Assert.Single(objApplicationBL.GetLeaveApplications(1, enLeaveDisplayMode.Team, enLeaveStatus.Pending, 2));
            Assert.Equal(new[] { LeaveAppId.ToString(), "Sick", "03/09/2026", "Ann" }, new[] { objApp.LeaveAppId.ToString(), objApp.Leave_Name, objApp.LeaveDate, objApp.EmpName });
            Assert.Equal(2, objApplicationBL.GetLeaveApplications(1, enLeaveDisplayMode.Team, enLeaveStatus.Pending, 0).Count);
        }

        [Fact]
        public void YearlyBalanceCountsOnlyThisYearsApprovedLeave()
        {
            // Only this year's two approved rows count: 1 + 0.5 = 1.5 days. Pending, rejected and
            // 2001 rows are ignored, so the expected 8.5 means Casual starts at 10, while
            // untouched Sick stays 5.
            Exec($"INSERT INTO LeaveApp (Emp_Id, Leave_Type, Leave_Date, Appl_Type, Status) VALUES (2, 1, '{Year}-02-01', 1, 1), (2, 1, '{Year}-02-02', 2, 1), " +
                $"(2, 1, '{Year}-02-03', 1, 0), (2, 1, '{Year}-02-04', 1, 2), (2, 1, '2001-02-01', 1, 1)");
            List<YearlyLeaveDetails> lstLeave = new ApplicationBL(ConString).GetYearlyLeaveDetails(2);
            Assert.Equal(new[] { "Casual", "Sick" }, lstLeave.Select(l => l.LeaveType));
            Assert.Equal(new[] { 8.5, 5 }, lstLeave.Select(l => l.Balance));
        }

        [Fact]
        public void ApprovedMusterFillsTheDayAndRejectedDoesNot()
        {
            // Application 5 is a sign-out for a day already signed in at 09:00, so approving it
            // keeps 09:00 and adds 18:30; application 6 is rejected, so employee 3 gets no Muster
            // row. The out strings hold employee ids.
            Exec("INSERT INTO Muster VALUES (2, '2026-03-07', '2026-03-07 09:00:00', NULL); INSERT INTO MusterApp (MusterApp_Id, Emp_Id, MusterApp_Date, Muster_date, Log_Type, Sign_In, Sign_Out) " +
                "VALUES (5, 2, '2026-03-08 10:00:00', '2026-03-07', 2, NULL, '18:30'), (6, 3, '2026-03-08 10:00:00', '2026-03-07', 1, '09:15', NULL)");
            List<MusterDetailsForAction> lstAction = new List<MusterDetailsForAction>
            {
                new MusterDetailsForAction { MusterAppId = 5, Status = enMusterStatus.Approved },
                new MusterDetailsForAction { MusterAppId = 6, Status = enMusterStatus.Rejected }
            };
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            objApplicationBL.ActionOnMuster(ref lstAction, out string strApproved, out string strRejected);
            Assert.Equal(new[] { "2", "3" }, new[] { strApproved, strRejected });
            // CurDate 2026-03-31 with 0 months covers 2026-03-01 to 2026-03-31.
            MusterMonthlyDetails objDay = Assert.Single(objApplicationBL.GetMusterOfMonth(2, new DateTime(2026, 3, 31), 0));
            Assert.Equal(new[] { "09:00", "18:30" }, new[] { objDay.InTime, objDay.OutTime });
            Assert.Empty(objApplicationBL.GetMusterOfMonth(3, new DateTime(2026, 3, 31), 0));
        }

        [Fact]
        public void ApprovedLeaveLowersTheBalance()
        {
            Exec($"INSERT INTO LeaveApp (LeaveApp_Id, Emp_Id, Leave_Type, Leave_Date, Appl_Type) VALUES (4, 2, 1, '{Year}-05-01', 1), (5, 2, 1, '{Year}-05-02', 1)");
            List<LeaveDetailsForAction> lstAction = new List<LeaveDetailsForAction>
            {
                new LeaveDetailsForAction { LeaveAppId = 4, Status = enLeaveStatus.Approved },
                new LeaveDetailsForAction { LeaveAppId = 5, Status = enLeaveStatus.Rejected }
            };
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            Assert.Equal("4", objApplicationBL.ActionOnLeave(ref lstAction, out string strRejected));
            Assert.Equal("5", strRejected);
            // Approving application 4 removes one full day, 10 - 1 = 9; the rejected application 5
            // is not counted.
            Assert.Equal(9, objApplicationBL.GetYearlyLeaveDetails(2)[0].Balance);
        }

        [Fact]
        public void VersionCheck()
        {
            ApplicationBL objApplicationBL = new ApplicationBL(ConString);
            Assert.Equal("2.4.0", Assert.Single(objApplicationBL.CheckVersion(1)).Version);
            // Module 2 has no row, so the list is empty.
            Assert.Empty(objApplicationBL.CheckVersion(2));
        }
    }
}
