/*
 * A patient's identifiers, linked visitor, status, Ctas, arrival and registration times, and
 * complaint text.
 */
using System;

namespace TalvaVioApi.Common.V1
{
    public class PatientModel
    {
        public string UId { get; set; }
        public string ExternalId { get; set; }
        public VisitorModel Visitor { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Nullable, so a patient can exist with no Ctas value.
        /// </summary>
        public int? Ctas { get; set; }
        public DateTime ArrivalTime { get; set; }
        public DateTime? RegistrationCompleteTime { get; set; }
        public string Complaint { get; set; }
    }
}
