using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Вспомогательные методы отчёта РИК-83: группы типов ОУ для частей сводного отчёта, свёртка
    /// образования в графы отчёта, добавление в список.
    /// </summary>
    /// <remarks>
    /// The type checks follow the Ou checks of the same meaning (Ou.IsYoung, Ou.IsCommonSchool,
    /// ...), but only the type (OuClass) is known here, not the kind (OuSubclass). Where an Ou
    /// check also needs the kind, the types it accepts are used. A null type is never in a group.
    /// </remarks>
    public static class Rik83Extensions
    {
        /// <summary>
        /// Adds every item to the list, in order.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Учреждения для детей дошкольного и младшего школьного возраста (as Ou.IsYoung).
        /// </summary>
        public static bool IsYoung(this OuClass? ouClass)
        {
            return ouClass == OuClass.EducationInstitution;
        }

        /// <summary>
        /// Общеобразовательные учреждения (as Ou.IsCommonSchool).
        /// </summary>
        public static bool IsCommon(this OuClass? ouClass)
        {
            return ouClass == OuClass.СommonEducation;
        }

        /// <summary>
        /// Общеобразовательные школы-интернаты: the types Ou.IsInternatSchool accepts for any kind.
        /// Orphan institutions, which count only with the boarding-school kind, are left out.
        /// </summary>
        public static bool IsInternatSchool(this OuClass? ouClass)
        {
            return ouClass == OuClass.SpecializedEducation
                   || ouClass == OuClass.FamilyEducationForm
                   || ouClass == OuClass.HolidayCampAndOtherHolidayInstitution
                   || ouClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution;
        }

        /// <summary>
        /// Кадетские школы и школы-интернаты (as Ou.IsCadetSchool).
        /// </summary>
        public static bool IsCadetSchool(this OuClass? ouClass)
        {
            return ouClass == OuClass.MilitaryCadetUniversity;
        }

        /// <summary>
        /// Школы-интернаты с первоначальной летной подготовкой: the type Ou.IsSummerInternat
        /// requires (it also checks the kind, which is not known here).
        /// </summary>
        public static bool IsSummerInternat(this OuClass? ouClass)
        {
            return ouClass == OuClass.SpecializedEducation;
        }

        /// <summary>
        /// Специальные (коррекционные) учреждения: the types Ou.IsCorrectionSchool counts for any
        /// kind.
        /// </summary>
        public static bool IsCorrectionSchool(this OuClass? ouClass)
        {
            return ouClass == OuClass.SpecialCorrectionEducation
                   || ouClass == OuClass.EducationalInstitiutionForDisciplinarianRole;
        }

        /// <summary>
        /// Специальные учебно-воспитательные учреждения для детей с девиантным поведением.
        /// Ou.IsDeviantSchool checks the kind only; the type of such institutions is
        /// EducationalInstitiutionForDisciplinarianRole.
        /// </summary>
        public static bool IsDeviant(this OuClass? ouClass)
        {
            return ouClass == OuClass.EducationalInstitiutionForDisciplinarianRole;
        }

        /// <summary>
        /// Учреждения для детей-сирот (as Ou.IsOrphanSchool).
        /// </summary>
        public static bool IsOrphanSchool(this OuClass? ouClass)
        {
            return ouClass == OuClass.OrphanInstitution;
        }

        /// <summary>
        /// Вечерние (сменные) общеобразовательные учреждения (as Ou.IsEveningSchool).
        /// </summary>
        public static bool IsEveningSchool(this OuClass? ouClass)
        {
            return ouClass == OuClass.EveningCommonEducation;
        }

        /// <summary>
        /// Оздоровительные учреждения санаторного типа для длительно болеющих: the types under
        /// which Ou.IsSatanoryLongTimeDisease accepts the long-disease kind.
        /// </summary>
        public static bool IsSanatoryLongTimeDisease(this OuClass? ouClass)
        {
            return ouClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution
                   || ouClass == OuClass.SanatoriumBoardingSchool
                   || ouClass == OuClass.FamilyEducationForm;
        }
    }
}
