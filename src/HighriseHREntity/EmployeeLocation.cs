/*
 * Data carriers for employees, tracked location points, a day's points with its sign-in and
 * sign-out, named places, and a batch of points to save for one employee.
 */
using System.Collections.Generic;

namespace HighriseHREntity
{
    public class Employee
    {
        public int EmpId { get; set; }
        public string EmpName { get; set; }
        public string FireBaseId { get; set; }
    }

    public class TrackLocationDetails
    {
        public int Id { get; set; }
        /// <summary>
        /// Stored as given in TrackLocation.TrackTime by SaveLocations.
        /// </summary>
        public string TrackDateTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// Saved into the LocationName column.
        /// </summary>
        public string Description { get; set; }
    }

    public class MusterWithLocation
    {
        public List<TrackLocationDetails> lstLocations { get; set; }
        public string SignIn { get; set; }
        public string SignOut { get; set; }
    }

    public class LocationAttendance
    {
        public string LocationName { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class EmpLocations
    {
        public int EmpId { get; set; }
        public List<TrackLocationDetails> lstLocations { get; set; }
    }
}
