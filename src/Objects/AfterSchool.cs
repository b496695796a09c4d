/*
 * Records what a graduate does after leaving school: the activity, the leaving document type and
 * whether a medal was handed over. It converts to and from DtoAfterSchool, and no Id passes either
 * way.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;

namespace DB.Objects
{
	[RussianNames("Деятельность после выпуска", "Деятельность после выпуска из школы")]
	public class AfterSchool : VersionedStuderObject
	{
		private bool medalDelivered;
		/// <summary>
		/// Null means no document type is set, and ToString then leaves the second slot empty.
		/// </summary>
		private GraduateDocumentType? graduateDocument;
		private AfterSchoolActivityType afterSchoolActivity;
		
		[RussianNames("Медаль выдана на руки", "")]
		public virtual bool MedalDelivered
		{
			get { return medalDelivered; }
			set { medalDelivered = value; }
		}

		[RussianNames("Документ об окончании школы", "")]
		public virtual GraduateDocumentType? GraduateDocument
		{
			get { return graduateDocument; }
			set { graduateDocument = value; }
		}

		[RussianNames("Деятельность после выпуска", "")]
		public virtual AfterSchoolActivityType AfterSchoolActivity
		{
			get { return afterSchoolActivity; }
			set { afterSchoolActivity = value; }
		}


		public override string ToString()
		{
			return string.Format("{0}, {1}", AfterSchoolActivity, GraduateDocument);
		}

		public virtual DtoAfterSchool ToDtoAfterSchool()
		{
			return new DtoAfterSchool(GraduateDocument, AfterSchoolActivity, MedalDelivered);
		}

		public virtual void UpdateFromDto(DtoAfterSchool dtoAfterSchool)
		{
			// The DTO uses other names: GraduatedDocument maps to GraduateDocument and IsMedalHand
			// maps to MedalDelivered.
			GraduateDocument = dtoAfterSchool.GraduatedDocument;
			AfterSchoolActivity = dtoAfterSchool.AfterSchoolActivity;
			MedalDelivered = dtoAfterSchool.IsMedalHand;
		}
	}
}
