// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип ОУ (OuPassport.OuClass). The old Rik76 report treats every type declared up to Lyceum
    /// as a general school (OuClass &lt;= Lyceum), so the general day schools come first and
    /// nothing else may be declared before Lyceum; the general school (СommonEducation, which the
    /// Ou rules test) is the first. The D9 and D4 reports test the same types under other names;
    /// those names are aliases. The D4 2009 report switches over its types, so the types of its
    /// cases stay distinct.
    /// </summary>
    public enum OuClass
    {
        // Общеобразовательные учреждения: declared first, see the summary.
        /// <summary>Общеобразовательное учреждение.</summary>
        СommonEducation,
        CommonSchool = СommonEducation,

        MiddleSchool,

        Gymnasium,

        BoardingSchool,

        Lyceum,

        // Типы, которые проверяют отчёты Д-9 (старый и 2009 года).
        /// <summary>Специальная (коррекционная) школа (школа-интернат).</summary>
        SpecialCorrectionEducation,
        СпециальнаяКоррекционнаяШкола = SpecialCorrectionEducation,
        Special = SpecialCorrectionEducation,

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

        SpecializedEducation,

        VposNeiroComplex
    }
}
