/*
 * Sorts an Ou into report categories by reading the OuClass and OuSubclass in its passport and
 * returning a bool for each category. Every check except IsForHomeTeaching first calls NotFilled
 * and returns false when the passport is not filled, so passport fields are read only after that
 * guard. The disability checks share one shape: they test three class/subclass pairs and return
 * true if any pair matches.
 */
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Reports.D9
{
	public class SchoolType
	{
		public static bool IsForHomeTeaching(Ou ou)
		{
			// Ignores its argument and returns false for every Ou, even one whose passport is not
			// filled.
			return false;
		}

		public static bool IsForOrphan(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// OuClass is nullable, as the HasValue test in IsInternat shows, so a null value makes
			// this lifted comparison false and the method returns false.
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола)
			{
				// This is an inclusive test on the enum's underlying values, so every OuSubclass
				// member declared between these two bounds counts, and reordering the enum changes
				// the result.
				res = ou.Passport.OuSubclass >= OuSubclass.ВечерняяСкшДляУО
				      && ou.Passport.OuSubclass <= OuSubclass.ВечерняяСкшДляГлухих;
			}
			return res;
		}

		public static bool IsInternat(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Either of the two classes gives true whatever the OuSubclass is; a null OuClass
			// leaves res false.
			if (ou.Passport.OuClass.HasValue)
				if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола
				    || ou.Passport.OuClass == OuClass.ВечерняяСКШ)
				{
					res = true;
				}
			return res;
		}

		public static bool IsForBlind(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Each of the three ifs can only set res to true, so their order does not matter and
			// an Ou that matches none stays false.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляСлепых)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляСлепых)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляСлепых)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForSpeechDefected(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern as IsForBlind, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляСРеч)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляСРеч)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляСРеч)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForNotWalking(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляОНР)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляОНР)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляОНР)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForPsychoRetarded(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляПсихо)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляПсихо)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляПсихо)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForPartiallyBlind(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляСлабовидящих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляСлабовидящих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляСлабовидящих)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForMentallyRetarded(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляУО)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляУО)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляУО)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForDeaf(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляГлухих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляГлухих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляГлухих)
			{
				res = true;
			}
			return res;
		}

		public static bool IsForPartiallyDeaf(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			var res = false;
			// Same three-pair pattern, using this method's subclass for each class.
			if (ou.Passport.OuClass == OuClass.ШколаСОкружНомОбучением 
				&& ou.Passport.OuSubclass == OuSubclass.ШколаСОкружНомОбучениемДляСлабослышащих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.СпециальнаяКоррекционнаяШкола 
				&& ou.Passport.OuSubclass == OuSubclass.СпециальнаяКоррекционнаяШколаДляСлабослышащих)
			{
				res = true;
			}
			if (ou.Passport.OuClass == OuClass.ВечерняяСКШ 
				&& ou.Passport.OuSubclass == OuSubclass.ВечерняяСкшДляСлабослышащих)
			{
				res = true;
			}
			return res;
		}

		/// <summary>
		/// The private constructor keeps the class usable only through its static methods.
		/// </summary>
		private SchoolType()
		{
		}
		
		/// <summary>
		/// This is public so callers can apply the same completeness rule as the category checks;
		/// it only negates OuPassport.Filled.
		/// </summary>
		public static bool NotFilled(Ou ou)
		{
			return !OuPassport.Filled(ou);
		}

		public static bool IsForestSchool(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			// Only the class is tested here; OuSubclass is ignored.
			return ou.Passport.OuClass == OuClass.ЛеснаяФизкультурнаяСпециальнаяКоррекционнаяШкола;
		}

		public static bool IsDeviantSchool(Ou ou)
		{
			if (NotFilled(ou))
				return false;
			// Only OuClass is compared here, and a null OuClass gives false.
			return ou.Passport.OuClass == OuClass.ШколаСДевиантнымПоведением;
		}
	}
}
