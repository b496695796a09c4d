/*
 * Static predicates that sort an organisation into categories by the class and subclass recorded
 * in its passport. Each category predicate other than IsForHomeTeaching first calls NotFilled and
 * returns false when the passport is not filled, so an unfilled passport matches no category. The
 * disability predicates each accept one matching subclass under each of three classes:
 * GeneralEducations, Special and Supplementary. IsInternat, IsForestSchool and IsDeviantSchool
 * test the class alone, and IsForOrphan tests a subclass range under Special. The private
 * constructor means the members are only ever called on the type.
 */
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Reports2009.D9
{
    public class SchoolType
    {
        #region Conditions
        /// <summary>
        /// Returns false without looking at the organisation, so no organisation meets this
        /// condition.
        /// </summary>
        public static bool IsForHomeTeaching(Ou ou)
        {
            return false;
        }

        public static bool IsForOrphan(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;

            // Only the Special class can qualify, and any other class leaves the result false.
            if (ou.Passport.OuClass == OuClass.Special)
            {
                // The test is an inclusive range over the enum's underlying values, from
                // ResidentialSchoolForChildrenWithMentalRetardedness up to
                // ResidentialSchoolForDeafAndNotGearedChildren. Reordering or inserting OuSubclass
                // members would change which subclasses qualify.
                result = ou.Passport.OuSubclass <= OuSubclass.ResidentialSchoolForDeafAndNotGearedChildren && ou.Passport.OuSubclass >= OuSubclass.ResidentialSchoolForChildrenWithMentalRetardedness;
            }
            return result;

        }

        public static bool IsInternat(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            // Either Special or Supplementary makes the result true whatever the subclass, and a
            // class with no value gives false.
            if (ou.Passport.OuClass.HasValue && (ou.Passport.OuClass == OuClass.Special || ou.Passport.OuClass == OuClass.Supplementary))
            {
                result = true;
            }
            return result;
        }

        public static bool IsForBlind(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            // The three checks each need a different class, so at most one can match. The same
            // three-way pattern, with subclass names varying by condition, repeats in every
            // disability predicate below.
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForBlindChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForBlindChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForBlindChildren)
                result = true;
            return result;
        }

        public static bool IsForPartiallyBlind(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForPartiallyBlindChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForPartiallyBlindChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForPartiallyBlindChildren)
                result = true;
            return result;
        }

        public static bool IsForSpeechDefected(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForSpeechDefectChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForSpeechDefectChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForSpeechDefectChildren)
                result = true;
            return result;
        }

        public static bool IsForNotWalking(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            // Classes other than GeneralEducations, Special and Supplementary never qualify here,
            // even when the subclass name seems to fit.
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForChildrenWithMusculoSceletal)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForChildrenWithMusculoSceletal)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForChildrenWithMusculoSceletal)
                result = true;
            return result;
        }

        public static bool IsForPsychoRetarded(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            // This predicate and IsForMentallyRetarded use different subclass families, so an
            // organisation can satisfy one without the other.
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForChildrenWithIntellectualRetardedness)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForChildrenWithIntellectualRetardedness)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForChildrenWithIntellectualRetardedness)
                result = true;
            return result;

        }

        public static bool IsForMentallyRetarded(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForChildrenWithMentalRetardedness)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForChildrenWithMentalRetardedness)
                result = true;
            // ResidentialSchoolForChildrenWithMentalRetardedness under Supplementary matches here.
            // It is also the lower bound of the range IsForOrphan checks, but that range is only
            // tested under Special.
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForChildrenWithMentalRetardedness)
                result = true;
            return result;
        }

        public static bool IsForDeaf(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForDeafAndNotGearedChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForDeafAndNotGearedChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForDeafAndNotGearedChildren)
                result = true;
            return result;
        }

        public static bool IsForPartiallyDeaf(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            var result = false;
            if (ou.Passport.OuClass == OuClass.GeneralEducations && ou.Passport.OuSubclass == OuSubclass.InterSchoolForPartiallyDeafChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Special && ou.Passport.OuSubclass == OuSubclass.InternatForPartiallyDeafChildren)
                result = true;
            if (ou.Passport.OuClass == OuClass.Supplementary && ou.Passport.OuSubclass == OuSubclass.ResidentialSchoolForPartiallyDeafChildren)
                result = true;
            return result;
        }

        #endregion

        /// <summary>
        /// The private constructor stops instances from being created, so the static members form
        /// the whole interface.
        /// </summary>
        private SchoolType()
        {
        }

        /// <summary>
        /// Wraps OuPassport.Filled and inverts it. The predicates use this as a guard, so they read
        /// the passport class and subclass only after it reports the passport as filled.
        /// </summary>
        public static bool NotFilled(Ou ou)
        {
            return !OuPassport.Filled(ou);
        }

        public static bool IsForestSchool(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            // Only the class decides this, and the subclass is ignored.
            return ou.Passport.OuClass == OuClass.ForestSchool;
        }

        public static bool IsDeviantSchool(Ou ou)
        {
            if (NotFilled(ou))
                return false;

            // The Correctional class is what this predicate counts, with the subclass ignored.
            return ou.Passport.OuClass == OuClass.Correctional;
        }
    }
}
