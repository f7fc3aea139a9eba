/*
 * Passes login validation and password changes to LoginDL after setting the shared static
 * connection string, and returns the data layer's results unchanged.
 */
using HighriseHRDataAccessLayer;
using HighriseHREntity;

namespace HighriseHRBusinessLayer
{
    public class LoginBL
    {
        LoginDL objLoginDL;
        public LoginBL(string ConString)
        {
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = ConString;
            objLoginDL = new HighriseHRDataAccessLayer.LoginDL();
        }

        public System.Data.DataTable ValidateLogin(string UserName, string Password, string OrgCode, string Identification, string FireBaseId)
        {
            return objLoginDL.ValidateLogin(UserName, Password, OrgCode, Identification, FireBaseId);
        }

        public int ChangePassword(string UserName, string OldPassword, string NewPassword)
        {
            return objLoginDL.ChangePassword(UserName, OldPassword, NewPassword);
        }
    }
}
