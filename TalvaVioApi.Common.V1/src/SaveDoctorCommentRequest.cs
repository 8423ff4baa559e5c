/*
 * Doctor initials plus an integer Chunks count for a saved comment.
 */
namespace TalvaVioApi.Common.V1
{
    public class SaveDoctorCommentRequest
    {
        public string DoctorInitials { get; set; }
        public int Chunks { get; set; }
    }
}
