/*
 * Describes one hospital: identity, address and phone, coordinates, network, wait time and EMR
 * type, plus distance and driving-time fields.
 */
using System;

namespace TalvaVioApi.Common.V1
{
    public class HospitalModel
    {
        public int HospitalId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Community { get; set; }
        public string PostalCode { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// All four coordinate values are nullable, so a hospital may have no location data.
        /// </summary>
        public double? XCoord { get; set; }
        public double? YCoord { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int HospitalNetworkId { get; set; }
        public int WaitTime { get; set; }
        public string HospitalNetworkName { get; set; }
        public int EMRTypeId { get; set; }
        public string VirtualER { get; set; }
        public DateTime? EffectiveDate { get; set; }

        public double Distance { get; set; }
        public int DrivingTime { get; set; }

        /// <summary>
        /// Returns Name, so lists and debug views show the hospital's name; the result is null when
        /// Name is unset.
        /// </summary>
        public override string ToString()
        {

            return Name;
        }
    }
}
