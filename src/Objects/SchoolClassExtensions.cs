/*
 * Adds IsEveningClass to SchoolClass; it is true only for the Evening, ExtramuralEvening and
 * ExtramuralOutdoor forms. A null schoolClass throws NullReferenceException when its
 * EducationFormType is read.
 */
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Objects
	{
	public static class SchoolClassExtensions
		{
		public static bool IsEveningClass(this SchoolClass schoolClass)
			{
			return schoolClass.EducationFormType == EducationFormType.ExtramuralOutdoor ||
			       schoolClass.EducationFormType == EducationFormType.ExtramuralEvening ||
			       schoolClass.EducationFormType == EducationFormType.Evening;
			}
		}
	}
