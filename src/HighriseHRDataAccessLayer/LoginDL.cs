/*
 * Checks credentials and changes passwords by matching user name, password and organisation code
 * inside a single UPDATE each, so no separate read is needed.
 */
using System.Data;
using Microsoft.Data.Sqlite;

namespace HighriseHRDataAccessLayer
{
    public class LoginDL
    {
        /// <summary>
        /// A match stores the device Identification and push id, which SigninDL then requires, and
        /// RETURNING gives Emp_Id and EmpName; no match gives an empty table and changes nothing.
        /// Each login replaces the stored device.
        /// </summary>
        public DataTable ValidateLogin(string UserName, string Password, string OrgCode, string Identification, string FireBaseId)
        {
            return SqlHelper.ExecuteDataTable(
                "UPDATE Employee SET Identification = @Identification, FireBaseId = @FireBaseId " +
                "WHERE UserName = @UserName AND Password = @Password AND OrgCode = @OrgCode RETURNING Emp_Id, EmpName",
                new SqliteParameter("@UserName", UserName),
                new SqliteParameter("@Password", Password),
                new SqliteParameter("@OrgCode", OrgCode),
                new SqliteParameter("@Identification", Identification),
                new SqliteParameter("@FireBaseId", FireBaseId));
        }

        /// <summary>
        /// Returns the number of rows changed, 0 when user name and old password do not match.
        /// </summary>
        public int ChangePassword(string UserName, string OldPassword, string NewPassword)
        {
            return SqlHelper.ExecuteNonQuery(
                "UPDATE Employee SET Password = @NewPassword WHERE UserName = @UserName AND Password = @OldPassword",
                new SqliteParameter("@UserName", UserName),
                new SqliteParameter("@OldPassword", OldPassword),
                new SqliteParameter("@NewPassword", NewPassword));
        }
    }
}
