/*
 * Carries a visitor's registration details as plain settable properties; Phone, EmergencyPhone and
 * DateOfBirth are nullable so unset values stay null, while HospitalId is a plain int that
 * defaults to 0.
 */
using System;

namespace TalvaVioApi.Common.V1
{
    public class VisitorModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public long? Phone { get; set; }
        public string AddressLine1 { get; set; }
        public string PostalCode { get; set; }
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string EmergencyFirstName { get; set; }
        public string EmergencyLastName { get; set; }
        public long? EmergencyPhone { get; set; }
        public string EmergencyEmail { get; set; }
        public string FamilyPhysician { get; set; }
        public string OHIP { get; set; }
        public int HospitalId { get; set; }
        public string Gender { get; set; }
        public string IDGender { get; set; }
    }
}
