/*
 * Forwards sign-in, sign-in status and location saving to SigninDL after setting the shared static
 * connection string. Results come back as raw DataTable or DataSet objects.
 */
using System;
using HighriseHRDataAccessLayer;
using HighriseHREntity;

namespace HighriseHRBusinessLayer
{
    public class SigninBL
    {
        SigninDL objSigninDL;
        public SigninBL(string ConString)
        {
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = ConString;
            objSigninDL = new HighriseHRDataAccessLayer.SigninDL();
        }

        public System.Data.DataTable Signin(int EmpId, double Latitude, double Longitude, string Identification)
        {
            return objSigninDL.Signin(EmpId, Latitude, Longitude, Identification);
        }

        /// <summary>
        /// This overload also passes an explicit TrackDateTime and a Remark to the data layer.
        /// </summary>
        public System.Data.DataTable Signin(int EmpId, double Latitude, double Longitude, string Identification, DateTime TrackDateTime, string Remark)
        {
            return objSigninDL.Signin(EmpId, Latitude, Longitude, Identification, TrackDateTime, Remark);
        }

        public System.Data.DataSet GetSigninStatus(int EmpId)
        {
            return objSigninDL.GetSigninStatus(EmpId);
        }

        /// <summary>
        /// Returns nothing, so callers get no result from this call and learn of a failure only if
        /// SigninDL throws.
        /// </summary>
        public void SaveLocations(EmpLocations trackLocDtl)
        {
            objSigninDL.SaveLocations(trackLocDtl);
        }
    }
}
