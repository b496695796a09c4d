// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип ОУ (OuPassport.OuClass). The old Rik76 report treats every type declared up to Lyceum
    /// as a general school (OuClass &lt;= Lyceum), so the general day schools come first and
    /// nothing else may be declared before Lyceum. The D9 reports of both years test the same
    /// types under different names; those names are aliases. The D4 2009 report switches over
    /// its types, so they stay distinct.
    /// </summary>
    public enum OuClass
    {
        // Общеобразовательные учреждения: declared first, see the summary.
        MiddleSchool,

        Gymnasium,

        BoardingSchool,

        Lyceum,

        // Типы, которые проверяют отчёты Д-9 (старый и 2009 года).
        /// <summary>Специальная (коррекционная) школа (школа-интернат).</summary>
        СпециальнаяКоррекционнаяШкола,
        Special = СпециальнаяКоррекционнаяШкола,

        /// <summary>Вечерняя специальная (коррекционная) школа.</summary>
        ВечерняяСКШ,
        Supplementary = ВечерняяСКШ,

        /// <summary>Школа с окружным (инклюзивным) обучением.</summary>
        ШколаСОкружНомОбучением,
        GeneralEducations = ШколаСОкружНомОбучением,

        /// <summary>Лесная физкультурная специальная (коррекционная) школа.</summary>
        ЛеснаяФизкультурнаяСпециальнаяКоррекционнаяШкола,
        ForestSchool = ЛеснаяФизкультурнаяСпециальнаяКоррекционнаяШкола,

        /// <summary>Школа для детей с девиантным поведением.</summary>
        ШколаСДевиантнымПоведением,
        Correctional = ШколаСДевиантнымПоведением,

        CadetSchool,

        COMMON,

        CoeducationalBoardingSchool,

        CommonSchool,

        CorrSchoolForHandicapped,

        CorrectionBoardingSchool,

        CorrectionEducationalSchool,

        CorrectionSchoolVII,

        Daytime,

        EVENING,

        EducationInstitution,

        EducationalInstitiutionForDisciplinarianRole,

        EveningCommonEducation,

        FamilyEducationForm,

        Favs,

        HealthTreatmentAndRecoveryEducationalInstitution,

        HolidayCampAndOtherHolidayInstitution,

        INTERNAT,

        Kindergarten,

        KindergartenSubUnit,

        LTU,

        MiddleTechSchool,

        MilitaryCadetUniversity,

        MinOborSchool,

        OrphanInstitution,

        /// <summary>
        /// The type whose kinds include the PMSC centres (Ou.IsPsychoPedMedSocialSchool); see
        /// OuClassSocialHelpExtensions.IsSocialHelpSchool.
        /// </summary>
        Preschool,

        RVN,

        RegMiddleSchool,

        RetardedDevelopment,

        SLSh,

        SPECIAL_OU,

        SanatoriumBoardingSchool,

        SanatoriumSchool,

        SchoolForChildrenWithDiseasesOfSpeechSystem,

        SochOI,

        SpecialCorrectionEducation,

        SpecializedEducation,

        VposNeiroComplex,

        СommonEducation
    }
}
