/*
 * Builds MusterWithLocation objects from a two-table DataSet returned by LocationDL: table 0 holds
 * tracked points and table 1 holds sign-in and sign-out times. Both read methods fill the location
 * list from table 0 and take the times from the first row of table 1, defaulting to "00:00" when
 * that table is empty.
 */
using System;
using System.Collections.Generic;
using HighriseHRDataAccessLayer;
using HighriseHREntity;
using System.Data;

namespace HighriseHRBusinessLayer
{
    public class LocationBL
    {
        LocationDL objLocDL;
        /// <summary>
        /// Leaves the shared static connection string as it already is, so a connection string must
        /// have been set by an earlier constructor.
        /// </summary>
        public LocationBL()
        {
            objLocDL = new LocationDL();
        }

        public LocationBL(string StrConnection)
        {
            HighriseHRDataAccessLayer.SqlHelper.strConnectionString = StrConnection;
            objLocDL = new LocationDL();
        }

        public MusterWithLocation GetLocationDetailsByEmp(int EmpId, int Emp_Id_Viewer, DateTime Date)
        {
            MusterWithLocation objMWL = new MusterWithLocation();
            List<TrackLocationDetails> lstLocations = new List<TrackLocationDetails>();
            DataSet ds = objLocDL.GetLocationDetailsByEmp(EmpId, Emp_Id_Viewer, Date);
            // When table 0 has no rows, lstLocations is never assigned and keeps whatever value
            // MusterWithLocation gives it by default.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstLocations.Add(new TrackLocationDetails
                    {
                        Id = Convert.ToInt32(dr["SrNo"]),
                        TrackDateTime = dr["TrackTime"].ToString(),
                        Latitude = Convert.ToDouble(dr["Latitude"]),
                        Longitude = Convert.ToDouble(dr["Longitude"]),
                        Remark = dr["remark"].ToString()
                    });
                }
                objMWL.lstLocations = lstLocations;
            }
            // These defaults stay in place unless table 1 has a row; with one row, even empty
            // column values overwrite them.
            objMWL.SignIn = "00:00";
            objMWL.SignOut = "00:00";
            if (ds.Tables[1].Rows.Count > 0)
            {
                // Only the first row of table 1 is read, and any further rows are ignored.
                objMWL.SignIn = ds.Tables[1].Rows[0]["Sign_In"].ToString();
                objMWL.SignOut = ds.Tables[1].Rows[0]["Sign_Out"].ToString();
            }
            return objMWL;
        }


        public MusterWithLocation GetAllLocationDetailsByEmp(int EmpId, DateTime Date)
        {
            MusterWithLocation objMWL = new MusterWithLocation();
            List<TrackLocationDetails> lstLocations = new List<TrackLocationDetails>();
            DataSet ds = objLocDL.GetAllLocationDetailsByEmp(EmpId, Date);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Identical to the viewer-based method except that it fills Description from
                    // LocationName instead of Remark from remark.
                    lstLocations.Add(new TrackLocationDetails
                    {
                        Id = Convert.ToInt32(dr["SrNo"]),
                        TrackDateTime = dr["TrackTime"].ToString(),
                        Latitude = Convert.ToDouble(dr["Latitude"]),
                        Longitude = Convert.ToDouble(dr["Longitude"]),
                        Description = dr["LocationName"].ToString()
                    });
                }
                objMWL.lstLocations = lstLocations;
            }
            objMWL.SignIn = "00:00";
            objMWL.SignOut = "00:00";
            if (ds.Tables[1].Rows.Count > 0)
            {
                objMWL.SignIn = ds.Tables[1].Rows[0]["Sign_In"].ToString();
                objMWL.SignOut = ds.Tables[1].Rows[0]["Sign_Out"].ToString();
            }
            return objMWL;
        }

        /// <summary>
        /// This function will be used to fetch location based on Guid.
        /// </summary>
        public List<LocationAttendance> GetLocationList(int Guid)
        {
            return objLocDL.GetLocationList(Guid);
        }

    }
}
