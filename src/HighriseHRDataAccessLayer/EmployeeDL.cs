/*
 * Looks up employees by their reporting links and by the push ids (FireBaseId) written at login.
 * Lists come back as Employee objects or raw tables; the single lookup returns null when the
 * employee has no push id, and the id-list query turns a comma string into a SQL set through
 * json_each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HighriseHREntity;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class EmployeeDL
    {
        /// <summary>
        /// Self-join from the employee to its Reporting_Emp_Id row; an employee with no manager
        /// gives an empty list.
        /// </summary>
        public List<Employee> GetReportingManagers(int EmpId)
        {
            DataTable dt = SqlHelper.ExecuteDataTable(
                "SELECT m.Emp_Id, m.EmpName FROM Employee e JOIN Employee m ON m.Emp_Id = e.Reporting_Emp_Id WHERE e.Emp_Id = @EmpId",
                new SqliteParameter("@EmpId", EmpId));
            List<Employee> lstEmployee = new List<Employee>();
            foreach (DataRow dr in dt.Rows)
            {
                lstEmployee.Add(new Employee { EmpId = Convert.ToInt32(dr["Emp_Id"]), EmpName = dr["EmpName"].ToString() });
            }
            return lstEmployee;
        }

        public DataTable GetEmployeesByEmpId(int EmpId)
        {
            return SqlHelper.ExecuteDataTable(
                "SELECT Emp_Id, EmpName FROM Employee WHERE Reporting_Emp_Id = @EmpId ORDER BY Emp_Id",
                new SqliteParameter("@EmpId", EmpId));
        }

        public DataSet GetEmployeeFireBaseId()
        {
            return SqlHelper.ExecuteDataset("SELECT Emp_Id, FireBaseId FROM Employee WHERE FireBaseId IS NOT NULL ORDER BY Emp_Id");
        }

        /// <summary>
        /// Null both for an unknown employee and for one with no stored push id.
        /// </summary>
        public Employee GetEmployeeFireBaseId(int EmpId)
        {
            DataTable dt = SqlHelper.ExecuteDataTable(
                "SELECT Emp_Id, EmpName, FireBaseId FROM Employee WHERE Emp_Id = @EmpId AND FireBaseId IS NOT NULL",
                new SqliteParameter("@EmpId", EmpId));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new Employee { EmpId = Convert.ToInt32(dr["Emp_Id"]), EmpName = dr["EmpName"].ToString(), FireBaseId = dr["FireBaseId"].ToString() };
        }

        /// <summary>
        /// The comma string becomes a JSON array, so '2,3' is read as [2,3]; Employee mode returns
        /// those employees' own push ids, ReportingManager mode those of their managers. Because
        /// the outer query filters with IN, two employees sharing a manager yield that manager
        /// once, and an empty string gives no rows.
        /// </summary>
        public DataTable GetEmployeeFireBaseId(EmployeeFirebaseIdExecuteType employeeFirebaseIdExecuteType, string strIdsByQuamaSeperater)
        {
            string strColumn = employeeFirebaseIdExecuteType == EmployeeFirebaseIdExecuteType.Employee ? "Emp_Id" : "Reporting_Emp_Id";
            return SqlHelper.ExecuteDataTable(
                "SELECT FireBaseId FROM Employee WHERE Emp_Id IN " +
                "(SELECT " + strColumn + " FROM Employee WHERE Emp_Id IN (SELECT value FROM json_each('[' || @Ids || ']'))) ORDER BY Emp_Id",
                new SqliteParameter("@Ids", strIdsByQuamaSeperater));
        }
    }
}
