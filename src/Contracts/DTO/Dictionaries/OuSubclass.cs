// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид ОУ (OuPassport.OuSubclass); each kind belongs to one OuClass. The D9 reports of both
    /// years test the same kinds of special schools under different names (Russian names in the
    /// old one, English in the 2009 one), and the Sv1/D3 reports likewise name the evening and
    /// open schools; those names are aliases.
    /// </summary>
    public enum OuSubclass
    {
        AdaptedGeneral,

        AdaptedSecondVIII,

        Basic,

        Basic_InForestSchool,

        Basic_InSanatoriumBoardingSchool,

        Beginner,

        Beginner_InForestSchool,

        Cadet,

        Complete,

        Complete_InForestSchool,

        DevientSubclass,

        /// <summary>Центр образования.</summary>
        EducationCenter,
        EductationCenter = EducationCenter,

        /// <summary>Вечерняя (сменная) общеобразовательная школа.</summary>
        EveningSchool,
        Evening = EveningSchool,

        /// <summary>Вечерняя (сменная) общеобразовательная школа при ИТУ.</summary>
        EveningSchoolForJail,
        TechEvening = EveningSchoolForJail,

        /// <summary>Открытая (сменная) общеобразовательная школа.</summary>
        OpenSchool,
        Open = OpenSchool,

        FamilyEducationForm,

        FamilyEducationForm_2_gen,

        FamilyEducationForm_s,

        HealthTreatmentAndRecoveryEducationalInstitution_Correction,

        HolidayCampAndOtherHolidayInstitution_Cold,

        HolidayCampAndOtherHolidayInstitution_Common,

        HolidayCampAndOtherHolidayInstitution_Correction,

        InternatSchool,

        Line25,

        Line26,

        Lyceum,

        MilitaryCadetUniversities_CadetGymnasy,

        MilitaryCadetUniversities_CadetSpecilaizedDepthStudy,

        MilitaryCadetUniversities_CadetschoolLyceum,

        OrphanInstitution_Internat,

        Orphanage,

        OtkrytajaSmennajaOchnaja,

        OtkrytajaSmennajaOchnajaZaochnaja,

        PreschoolHealthImprovement,

        Professional_InMdleTechSchool,

        Profilized,

        RessortInternate,

        RessortSanatorInternate,

        RessortShkola,

        SanatoriumBoardingSchool_Bigdageds,

        SanatoriumBoardingSchool_Full,

        SatanoryForLongTimeDisease,

        School,

        SpecializedEducationEducationalInstitutions_EconomyTech,

        SpecializedEducationEducationalInstitutions_Mensch,

        SpecializedEducationEducationalInstitutions_PMSC,

        SpecializedEducationEducationalInstitutions_PMSC_ped,

        SpecializedEducationInstitutesCare,

        SpecializedEducationInstitutesPsyhoConvection,

        VeshernajaOchnajaZaochnaja,

        VeshernajaZaochnaja,

        СommonEducationInstitutions,

        СommonEducationInstitutions_BasicSchool,

        СommonEducationInstitutions_Gymnasy,

        СommonEducationInstitutions_Lyceum,

        СommonEducationInstitutions_PrimarySchool,

        СommonEducationInstitutions_SpecializedDeepStudy,

        // Виды школы с окружным обучением (OuClass.ШколаСОкружНомОбучением).
        ШколаСОкружНомОбучениемДляГлухих,
        InterSchoolForDeafAndNotGearedChildren = ШколаСОкружНомОбучениемДляГлухих,

        ШколаСОкружНомОбучениемДляСлабослышащих,
        InterSchoolForPartiallyDeafChildren = ШколаСОкружНомОбучениемДляСлабослышащих,

        ШколаСОкружНомОбучениемДляСлепых,
        InterSchoolForBlindChildren = ШколаСОкружНомОбучениемДляСлепых,

        ШколаСОкружНомОбучениемДляСлабовидящих,
        InterSchoolForPartiallyBlindChildren = ШколаСОкружНомОбучениемДляСлабовидящих,

        ШколаСОкружНомОбучениемДляСРеч,
        InterSchoolForSpeechDefectChildren = ШколаСОкружНомОбучениемДляСРеч,

        ШколаСОкружНомОбучениемДляОНР,
        InterSchoolForChildrenWithMusculoSceletal = ШколаСОкружНомОбучениемДляОНР,

        ШколаСОкружНомОбучениемДляПсихо,
        InterSchoolForChildrenWithIntellectualRetardedness = ШколаСОкружНомОбучениемДляПсихо,

        ШколаСОкружНомОбучениемДляУО,
        InterSchoolForChildrenWithMentalRetardedness = ШколаСОкружНомОбучениемДляУО,

        // Виды специальной (коррекционной) школы (OuClass.СпециальнаяКоррекционнаяШкола).
        СпециальнаяКоррекционнаяШколаДляГлухих,
        InternatForDeafAndNotGearedChildren = СпециальнаяКоррекционнаяШколаДляГлухих,

        СпециальнаяКоррекционнаяШколаДляСлабослышащих,
        InternatForPartiallyDeafChildren = СпециальнаяКоррекционнаяШколаДляСлабослышащих,

        СпециальнаяКоррекционнаяШколаДляСлепых,
        InternatForBlindChildren = СпециальнаяКоррекционнаяШколаДляСлепых,

        СпециальнаяКоррекционнаяШколаДляСлабовидящих,
        InternatForPartiallyBlindChildren = СпециальнаяКоррекционнаяШколаДляСлабовидящих,

        СпециальнаяКоррекционнаяШколаДляСРеч,
        InternatForSpeechDefectChildren = СпециальнаяКоррекционнаяШколаДляСРеч,

        СпециальнаяКоррекционнаяШколаДляОНР,
        InternatForChildrenWithMusculoSceletal = СпециальнаяКоррекционнаяШколаДляОНР,

        СпециальнаяКоррекционнаяШколаДляПсихо,
        InternatForChildrenWithIntellectualRetardedness = СпециальнаяКоррекционнаяШколаДляПсихо,

        СпециальнаяКоррекционнаяШколаДляУО,
        InternatForChildrenWithMentalRetardedness = СпециальнаяКоррекционнаяШколаДляУО,

        // Виды вечерней специальной (коррекционной) школы (OuClass.ВечерняяСКШ). SchoolType.IsForOrphan
        // tests them as a range, from the first of them to the last, in the old and the 2009 D9
        // report; the values (1300..1307) and their order follow both. Keep them last so that no
        // implicitly numbered member follows them.
        ВечерняяСкшДляУО = 1300,
        ResidentialSchoolForChildrenWithMentalRetardedness = ВечерняяСкшДляУО,

        ВечерняяСкшДляПсихо = 1301,
        ResidentialSchoolForChildrenWithIntellectualRetardedness = ВечерняяСкшДляПсихо,

        ВечерняяСкшДляОНР = 1302,
        ResidentialSchoolForChildrenWithMusculoSceletal = ВечерняяСкшДляОНР,

        ВечерняяСкшДляСРеч = 1303,
        ResidentialSchoolForSpeechDefectChildren = ВечерняяСкшДляСРеч,

        ВечерняяСкшДляСлабовидящих = 1304,
        ResidentialSchoolForPartiallyBlindChildren = ВечерняяСкшДляСлабовидящих,

        ВечерняяСкшДляСлепых = 1305,
        ResidentialSchoolForBlindChildren = ВечерняяСкшДляСлепых,

        ВечерняяСкшДляСлабослышащих = 1306,
        ResidentialSchoolForPartiallyDeafChildren = ВечерняяСкшДляСлабослышащих,

        ВечерняяСкшДляГлухих = 1307,
        ResidentialSchoolForDeafAndNotGearedChildren = ВечерняяСкшДляГлухих
    }
}
