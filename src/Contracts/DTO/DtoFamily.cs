/*
 * Holds a student's family data as a serializable object. One constructor fills every property,
 * and each property can still be set afterwards. The constructor takes the two child counts first,
 * total then under-age, so a caller who swaps the two int arguments still compiles but stores them
 * reversed.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Семья ученика.
    /// </summary>
    [Serializable]
    public class DtoFamily
    {
        /// <summary>
        /// Сначала всего детей, затем несовершеннолетних.
        /// </summary>
        public DtoFamily(int totalChildren, int underAgeChildren, FamilyFeatureType familyFeature,
                         FamilyFeatureType familyFeature2, FamilyIncomeType familyIncome, bool policeControl)
        {
            TotalChildren = totalChildren;
            UnderAgeChildren = underAgeChildren;
            FamilyFeature = familyFeature;
            FamilyFeature2 = familyFeature2;
            FamilyIncome = familyIncome;
            PoliceControl = policeControl;
        }

        public int TotalChildren { get; set; }
        public int UnderAgeChildren { get; set; }
        /// <summary>
        /// Two properties share this enum type, so a family can carry two features. The constructor
        /// takes them in the same order: FamilyFeature, then FamilyFeature2.
        /// </summary>
        public FamilyFeatureType FamilyFeature { get; set; }
        public FamilyFeatureType FamilyFeature2 { get; set; }
        public FamilyIncomeType FamilyIncome { get; set; }

        /// <summary>
        /// Семья на учёте.
        /// </summary>
        public bool PoliceControl { get; set; }
    }
}
