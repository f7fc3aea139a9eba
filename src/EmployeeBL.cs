/*
 * Reads employee lists and Firebase IDs through EmployeeDL, turning DataTables into Employee
 * objects or string arrays. The constructor sets the shared static connection string. Three
 * GetEmployeeFireBaseId overloads return a DataSet, one Employee, or an array built from rows.
 */
using System;
using System.Collections.Generic;
using HighriseHREntity;
using HighriseHRDataAccessLayer;
using System.Data;

namespace HighriseHRBusinessLayer
{
    public class EmployeeBL
    {
        private EmployeeDL empDL;

        public EmployeeBL(string ConString)
        {
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = ConString;
            empDL = new HighriseHRDataAccessLayer.EmployeeDL();
        }

        public List<Employee> GetReportingManagers(int EmpId)
        {
            return empDL.GetReportingManagers(EmpId);
        }

        public List<Employee> GetEmployeesByEmpId(int EmpId)
        {
            DataTable dt = empDL.GetEmployeesByEmpId(EmpId);

            List<Employee> lstEmployee = new List<Employee>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Employee obj = new Employee();
                    // Emp_Id must be non-null and numeric, or Convert.ToInt32 throws.
                    obj.EmpId = Convert.ToInt32(dr["Emp_Id"]);
                    obj.EmpName = dr["EmpName"].ToString().Trim();
                    lstEmployee.Add(obj);
                }
            }
            return lstEmployee;
        }

        public DataSet GetEmployeeFireBaseId()
        {
            return empDL.GetEmployeeFireBaseId();
        }

        public Employee GetEmployeeFireBaseId(int EmpId)
        {
            return empDL.GetEmployeeFireBaseId(EmpId);
        }

        /// <summary>
        /// The execute type and the ID text go to the data layer unchanged; this method only
        /// flattens the result.
        /// </summary>
        public string[] GetEmployeeFireBaseId(EmployeeFirebaseIdExecuteType employeeFirebaseIdExecuteType, string strIdsByQuamaSeperater)
        {
            DataTable dtFirebase = empDL.GetEmployeeFireBaseId(employeeFirebaseIdExecuteType, strIdsByQuamaSeperater);
            // The table is dereferenced without a null check; zero rows yield an empty array
            // instead of null.
            if (dtFirebase.Rows.Count > 0)
            {
                string[] rid = new string[dtFirebase.Rows.Count];
                int i = 0;
                foreach (DataRow dr in dtFirebase.Rows)
                {
                    // Array order follows row order; a DBNull FireBaseId becomes "".
                    rid[i] = dr["FireBaseId"].ToString(); i++;
                }
                return rid;
            }
            else
            {
                return new string[0];
            }
        }
    }
}
