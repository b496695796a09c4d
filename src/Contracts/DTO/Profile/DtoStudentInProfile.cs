/*
 * Flattened view of one student's profile-group membership: the ids of the membership, the
 * student-in-class record and the student, plus the student's names. The constructor takes the
 * names in last, first, middle order, and callers must pass them in that order.
 */
using Contracts.DTO;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
	public class DtoStudentInProfile : DtoIdentified
	{
		public DtoStudentInProfile()
		{}

		public DtoStudentInProfile(
			long studentInProfileId, 
			long studentInClassId, 
			long studentId, 
			string studentLastName, 
			string studentFirstName, 
			string studentMiddleName
			)
		{
			Id = studentInProfileId;
			StudentInClassId = studentInClassId;
			StudentId = studentId;
			StudentLastName = studentLastName;
			StudentMiddleName = studentMiddleName;
			StudentFirstName = studentFirstName;
		}

		public long StudentInClassId { get; set; }
		public long StudentId { get; set; }
		public string StudentLastName { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentMiddleName { get; set; }
	}
}
