// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип свойства паспорта ОУ (OuProperty.OuPropertyType, справочник OuPropertyTypeEx); the
    /// value is the property type's row id. Members the code uses only by name are numbered
    /// implicitly from 0. The members at the end have the values the code relies on: the Rik76
    /// 2009 report compares (int)OuPropertyType with fixed numbers, and both Rik76 reports read a
    /// club property's paid counterpart as the value + 1, so the value after each club property
    /// is left to that (unnamed) counterpart.
    /// </summary>
    public enum OuPropertyType
    {
        /// <summary>
        /// AccessSpeed128 has the value 0, so it is also default(OuPropertyType): an unset field or
        /// a zero read back reads as this member. From here down to WritePremise each member takes
        /// the previous value plus one. The 441 members so far therefore cover 0..440 with no gaps.
        /// Inserting, removing or reordering any of them changes the number of every member after
        /// it.
        /// </summary>
        AccessSpeed128,

        /// <summary>
        /// AccessSpeedLess128 is 1. InternetSpeedLessThan128kbits, further down, is 123, a separate
        /// value, so a test against one of them never matches the other.
        /// </summary>
        AccessSpeedLess128,

        AccessTrafficVolume,

        AccessTypeLine,

        AccessTypeModem,

        AccessTypeSputnik,

        AccreditationCountStOtdel,

        AccreditationCountStOtdelDetSad,

        AccreditationCountStOtdelDopObr,

        AccreditationCountStOtdelFilial,

        AccreditationCountStOtdelInternat,

        AccreditationCountStOtdelSanatorium,

        AdaptedEating,

        AddEducationWorkerPropertyType,

        AgriculturalGardenArea,

        AgriculturalGardenExist,

        AllImprovement,

        AmountOfAutotransport,

        AutoHousingCount,

        AutoMobileCountLong,

        AutoTransportCount,

        AutoTransportPlacesCount,

        AuxiliaryAgriculture,

        AuxiliaryAgricultureArea,

        AverageMonthlyTraffic,

        BarCount,

        BaseInformaticWorkerPropertyType,

        Biblioteka,

        BookAmount,

        Buffet,

        BuildingEmergencyStatus,

        BuildingsCount,

        BuildingService,

        BuildingStatus,

        BusesForTrainging,

        Cafetria,

        CafetriaBuffet,

        CanConcertHall,

        CanGym,

        CanLectureHall,

        CanMuseum,

        CanOiVT,

        CanOiVTWorkCount,

        CanTechVisualDiffy,

        CanTechVisualDiffyPlaces,

        CanteenOrSnackBar,

        Cantine,

        CarPassengerPlaces,

        CarsCount,

        CarToleranceCount,

        CentralHeating,

        ClassesCountInThem,

        ClassesFullDayQuantity,

        ClassroomArea,

        /// <summary>
        /// ClassRoomCount and ClassroomCount differ only in letter case but are separate members.
        /// Counted from 0 at AccessSpeed128, ClassRoomCount is 54 and ClassroomCount is 55, so code
        /// reading one never sees the value stored under the other.
        /// </summary>
        ClassRoomCount,

        ClassroomCount,

        Classrooms,

        ClassRoomsNumber,

        ClassroomSquare,

        ClassroomSquareKab,

        ClassRoomsSquare,

        ComplexQualifiedTrainingcenter,

        ComputerClass,

        ComputerClassWorkplace,

        ComputerCountAll,

        ComputerCountFresh,

        ComputerCountInLanCount,

        ComputerCountUsed,

        ComputersLocalNetworkCount,

        ComputersPurchasedLastYear,

        ContinuousGroup,

        ContinuousLessFourth,

        Danger,

        DedicatedLineInternetAccess,

        DemonstrationPitchSquare,

        DiningRoomAdaptedPlace,

        DiscountStudentsCount,

        EducationalComputersCount,

        EmailContact,

        EmailProvided,

        FeedingStudentsCount,

        FinishedCommonEarlier,

        FinishedCommonLastYear,

        FinishedEveningEarlier,

        FinishedEveningLastYear,

        FinishedSchoolCommonLastYear,

        FinishedSchoolCommonPreviousYear,

        FinishedSchoolEveningLastYear,

        FinishedSchoolEveningPreviousYear,

        FireExtinguisherCount,

        FullPensions,

        GroupFullDayQuantity,

        GymArea,

        GymExist,

        HasAccessCount,

        HasAllCountryImprovements,

        HasAvariaHousing,

        HasBusesForTransport,

        HasCarPassenserPlaces,

        HasClassroomSquare,

        HasElectronicLibrary,

        HasEmail,

        HasFireAlarm,

        HasFireNozzle,

        HasHeating,

        HasLibrary,

        HasMySquare,

        HasOtherSquare,

        HasSecurity,

        HasSmokeDetectors,

        HasVideoInspection,

        Heating,

        HeatingExist,

        HotEatCount,

        HotMealStudentsCount,

        InformatikaLabCount,

        InteractiveTrainingWorkshopTrade,

        Internet128Kbits,

        InternetAccess,

        InternetAvaregeTraffic,

        InternetConnectedCount,

        InternetMaxSpeed,

        InternetSpeed128kbitsOrMore,

        InternetSpeedLessThan128kbits,

        InternetTypeDirect,

        InternetTypeModem,

        InternetTypeSatellite,

        InternetUseModem,

        InternetUseSatellite,

        InternetUseSubscriberLine,

        IsDemonstrationPitch,

        IsOsAndInternetUse,

        IsSchoolPaysAdditionalEducationalServices,

        LanComputersCount,

        LanguageEduArea15Meter,

        LearnWorkshop,

        LibraryBooksCount,

        LibrarySchoolBooksCount,

        LicenceCountStOtdel,

        LicenceCountStOtdelDetSad,

        LicenceCountStOtdelDopObr,

        LicenceCountStOtdelFilial,

        LicenceCountStOtdelInternat,

        LicenceCountStOtdelSanatorium,

        LicenceDateStOtdel,

        LicenceDateStOtdelDetSad,

        LicenceDateStOtdelDopObr,

        LicenceDateStOtdelFilial,

        LicenceDateStOtdelInternat,

        LicenceDateStOtdelSanatorium,

        LivingConditions,

        LogopedWorkerPropertyType,

        Long4200_200,

        Long4202_202,

        Long4203_203,

        ModemInternetAccess,

        Museum,

        MuseumExist,

        MySquare,

        MySquareKab,

        NeedRepair,

        NewComputersCount,

        /// <summary>
        /// Num0401..Num0413 and Num0501..Num0505 are numbered 162..174 and 175..179. This holds
        /// only while they stay next to each other in this order. A member inserted anywhere
        /// between them would break the run and shift every later number by one.
        /// </summary>
        Num0401,

        Num0402,

        Num0403,

        Num0404,

        Num0405,

        Num0406,

        Num0407,

        Num0408,

        Num0409,

        Num0410,

        Num0411,

        Num0412,

        Num0413,

        Num0501,

        Num0502,

        Num0503,

        Num0504,

        Num0505,

        /// <summary>
        /// Num3810_DoesSchoolHaveLogopedPost is 180. Logoped near the end is fixed at 3034, so the
        /// two are different property types even though both concern a speech-therapy post.
        /// </summary>
        Num3810_DoesSchoolHaveLogopedPost,

        Num3810_NumOfPupilsInLogopedPost,

        Num3810_NumOfPupilsInSchoolWhoAreCorrectSpeechDeffects,

        NumberComputerRooms,

        NumberLearningWorkshops,

        NumberOfAfterSchoolGroups,

        NumberOfAfterSchoolGroupsForYoungerThan5_6,

        NumberOfCollegePupils,

        NumberOfGroup,

        NumberOfPassengerSeats,

        /// <summary>
        /// NumberOfPupilsWhoArePayingForAdditionalEducationalServices is 190.
        /// QuantityOfStudentsWhoPaySchool is fixed at 3003, so comparing (int)OuPropertyType with
        /// 3003 does not match this member.
        /// </summary>
        NumberOfPupilsWhoArePayingForAdditionalEducationalServices,

        NumberOfStudentsInAfterSchoolGroup,

        NumberOfStudentsInAfterSchoolGroupsYoungerThan5_6,

        NumberWorkshops,

        OsAndNetWorkPlaces,

        /// <summary>
        /// The OSH1 block runs from 195 here to 311 at OSH1_T_2009_2_M. Values follow the listed
        /// order, not the table numbers in the names. For example, OSH1_2009_13_10_D_1 is 195 but
        /// OSH1_2009_13_2_A is 224, so no range of values lines up with a table.
        /// </summary>
        OSH1_2009_13_10_D_1,

        OSH1_2009_13_10_D_2,

        OSH1_2009_13_10_E,

        OSH1_2009_13_10_E_1,

        OSH1_2009_13_10_F,

        OSH1_2009_13_10_F_1,

        OSH1_2009_13_10_G,

        OSH1_2009_13_10_G_1,

        OSH1_2009_13_10_G_2,

        OSH1_2009_13_10_H,

        OSH1_2009_13_10_I_2,

        OSH1_2009_13_10_I_3,

        OSH1_2009_13_10_I_4,

        OSH1_2009_13_10_I_5,

        OSH1_2009_13_10_I_6,

        OSH1_2009_13_10_J,

        OSH1_2009_13_10_K,

        OSH1_2009_13_10_K_1,

        OSH1_2009_13_10_P,

        OSH1_2009_13_10_P_1,

        OSH1_2009_13_10_P_2,

        OSH1_2009_13_10_P_3,

        OSH1_2009_13_10_P_4,

        OSH1_2009_13_10_S,

        OSH1_2009_13_10_U,

        OSH1_2009_13_11_A,

        OSH1_2009_13_11_B,

        OSH1_2009_13_11_C,

        OSH1_2009_13_11_D,

        OSH1_2009_13_2_A,

        OSH1_2009_13_2_B,

        OSH1_2009_13_2_D,

        OSH1_2009_13_2_E,

        OSH1_2009_13_2_G,

        OSH1_2009_13_2_H,

        OSH1_2009_13_3_A,

        OSH1_2009_13_3_B,

        OSH1_2009_13_3_E,

        OSH1_2009_13_3_H,

        OSH1_2009_13_3_J_2,

        OSH1_2009_13_3_J_3,

        OSH1_2009_13_3_K_2,

        OSH1_2009_13_3_K_3,

        OSH1_2009_13_3_L_2,

        OSH1_2009_13_3_L_3,

        OSH1_2009_13_3_M_2,

        OSH1_2009_13_3_M_3,

        OSH1_2009_13_3_O_2,

        OSH1_2009_13_3_O_3,

        OSH1_2009_13_3_R,

        OSH1_2009_13_3_Z,

        OSH1_2009_13_3_Z_2,

        OSH1_2009_13_3_Z_6,

        OSH1_2009_13_4_A,

        OSH1_2009_13_4_C,

        OSH1_2009_13_4_F,

        OSH1_2009_13_4_G,

        OSH1_2009_13_4_H,

        OSH1_2009_13_4_I,

        OSH1_2009_13_4_J_2,

        OSH1_2009_13_4_J_3,

        OSH1_2009_13_4_K,

        OSH1_2009_13_4_L,

        OSH1_2009_13_4_M,

        OSH1_2009_13_5_B,

        OSH1_2009_13_5_D,

        OSH1_2009_13_6_C_09,

        OSH1_2009_13_7_B,

        OSH1_2009_13_7_B1,

        OSH1_2009_13_7_C,

        OSH1_2009_13_7_C1,

        OSH1_2009_13_9_B_1,

        OSH1_2009_13_9_D,

        OSH1_2009_14_2_A,

        OSH1_2009_14_2_B,

        OSH1_2009_14_2_C,

        OSH1_2009_14_2_D,

        OSH1_2009_14_2_E,

        OSH1_2009_14_2_F,

        OSH1_2009_14_2_G,

        OSH1_2009_14_2_H,

        OSH1_2009_14_2_I,

        OSH1_2009_14_2_J,

        OSH1_2009_14_2_K,

        OSH1_2009_14_2_L,

        OSH1_2009_14_3_A,

        OSH1_2009_14_3_B,

        OSH1_2009_14_3_C,

        OSH1_2009_14_3_D,

        OSH1_2009_14_3_E,

        OSH1_2009_14_3_F,

        OSH1_2009_14_3_G,

        OSH1_2009_14_3_H,

        OSH1_2009_14_3_I,

        OSH1_2009_14_3_J,

        OSH1_2009_14_3_K,

        OSH1_2009_14_3_L,

        OSH1_2009_14_3_M,

        OSH1_2009_14_3_N,

        OSH1_2009_3_B,

        OSH1_2009_3_C,

        OSH1_2009_3_D,

        OSH1_2009_3_E,

        OSH1_2009_3_F,

        OSH1_T_2009_2_A,

        OSH1_T_2009_2_B,

        OSH1_T_2009_2_C,

        OSH1_T_2009_2_D,

        OSH1_T_2009_2_E,

        OSH1_T_2009_2_F,

        OSH1_T_2009_2_G,

        OSH1_T_2009_2_H,

        OSH1_T_2009_2_I,

        OSH1_T_2009_2_J,

        OSH1_T_2009_2_K,

        OSH1_T_2009_2_L,

        OSH1_T_2009_2_M,

        OsnashennostInternats,

        OtherOrganisationBuildingsCount,

        OtherOrganisationClassesCount,

        OtherSchoolBuildingsCount,

        OtherSchoolClassesCount,

        OtherSquare,

        OtherSquareKab,

        OuPropBeneficialFoodCount,

        /// <summary>
        /// PCCount and PcCount are two members, 320 and 321, that differ only by case. C# treats
        /// them as distinct names, so each identifies a different property type.
        /// </summary>
        PCCount,

        PcCount,

        PCInLast2Years,

        PCInTeaching,

        PCsInLSPCount,

        PersonalComputersCount,

        PlacesInLab,

        PlayGround,

        PreferentialFedStudentsCount,

        Prihods_Class1,

        /// <summary>
        /// Listing order puts Prihods_Class10 (330) and Prihods_Class11 (331) before Prihods_Class2
        /// (333). Code that sorts or loops over these members by value gets class 10 before class
        /// 2. The same holds for PrihodStudying1 (342), PrihodStudying10 (343) and PrihodStudying2
        /// (347).
        /// </summary>
        Prihods_Class10,

        Prihods_Class11,

        Prihods_Class1Rvn,

        Prihods_Class2,

        Prihods_Class2Rvn,

        Prihods_Class3,

        Prihods_Class4,

        Prihods_Class5,

        Prihods_Class6,

        Prihods_Class7,

        Prihods_Class8,

        Prihods_Class9,

        PrihodStudying1,

        PrihodStudying10,

        PrihodStudying11,

        PrihodStudying12,

        PrihodStudying13,

        PrihodStudying2,

        PrihodStudying3,

        PrihodStudying4,

        PrihodStudying5,

        PrihodStudying6,

        PrihodStudying7,

        PrihodStudying8,

        PrihodStudying9,

        PropertyFootage,

        PsychologWorkerPropertyType,

        /// <summary>
        /// As with the Prihods members, Qualification10 is 357 while Qualification2 is 362. The
        /// numeric order does not follow the number in the name, and Qualification1f (360) and
        /// Qualification1q (361) sit between them.
        /// </summary>
        Qualification10,

        Qualification11,

        Qualification12,

        Qualification1f,

        Qualification1q,

        Qualification2,

        Qualification3,

        Qualification4,

        Qualification5,

        Qualification6,

        Qualification7,

        Qualification8,

        Qualification9,

        RefectoryCount,

        RepairInNextYear,

        RepairIsNeeded,

        SatelliteInternetAccess,

        SchoolBookCount,

        SchoolEducationalSiteArea,

        SchoolEducationalSiteExist,

        SchoolHas_Books_Broshures_Magazines,

        SchoolHas_SchoolTextBooks,

        SeatsInAdaptedCanteen,

        SeatsInCanteen,

        Sewerage,

        SewerageExist,

        SewerageSub,

        Site,

        SmallAgriculture,

        SmallAgricultureSquare,

        SocyalWorkerPropertyType,

        SportsHall,

        Square,

        SStage10Class,

        StOtdel,

        StOtdelDetSad,

        StOtdelDopObr,

        StOtdelFilial,

        StOtdelInternat,

        StOtdelSanatorium,

        StudentsConsultingByRegularSchool,

        StudentsConsultingBySchoolRegular,

        StudentsSessionMode,

        StudiedCommonSchoolLastYear,

        StudiedInYouthGroup,

        StudyingInCommonLastYear,

        StudyingInJump,

        StudyingInMiddleGroups,

        StudyingInVillage,

        SubsidiaryFarm,

        SupportNetInteractionWithExUsers,

        /// <summary>
        /// SwimmingPool is 408 and Swimmingpool is 409. They are separate members differing only in
        /// case, and SwimmingPoolApp follows at 410.
        /// </summary>
        SwimmingPool,

        Swimmingpool,

        SwimmingPoolApp,

        TeachersForYouthGroups,

        TerroristAlert,

        TotalBooksAmount,

        TotalTextBooksAmount,

        TractorsCount,

        TractorsForTraining,

        TrailerCount,

        TrainingComputersCount,

        TrainingGround,

        TrainingGroundArea,

        UnsafeForWork,

        UsesOtherOrganisationHalls,

        UsesOtherSchoolsHalls,

        Water,

        WaterMainExist,

        WaterSub,

        WorkerPercentageConsulted,

        WorkerPercentageWithConsultants,

        Workshop1Type,

        Workshop2Type,

        Workshop3Type,

        WorkshopAgriculture,

        WorkshopAgriculturePlaces,

        WorkshopGrinding,

        WorkshopTuning,

        WorkshopWelding,

        WorkshopWorkPlaces1,

        WorkshopWorkPlaces2,

        WorkshopWorkPlaces3,

        /// <summary>
        /// WritePremise is the last implicitly numbered member, at 440. A member added right after
        /// it without a value would get 441, still far below the explicit block starting at 3003,
        /// so nothing collides. A member added after CircleStudents2More without a value would get
        /// 3225, CircleStudents2More's paid counterpart.
        /// </summary>
        WritePremise,

        // Значения, с которыми Rik76 2009 сравнивает (int)OuPropertyType; the old Rik76 report
        // reads the same rows by these names.
        /// <summary>Численность обучающихся, пользующихся платными дополнительными образовательными услугами (Rik76 2009: 3003).</summary>
        QuantityOfStudentsWhoPaySchool = 3003,

        /// <summary>Имеется собственный логопедический пункт (Rik76 2009: osh1HN = 3034).</summary>
        Logoped = 3034,

        /// <summary>Обучающиеся в собственном логопедическом пункте (osh1KO = 3035).</summary>
        LogopedTotalStudentCount = 3035,

        /// <summary>Обучающиеся в логопедических пунктах других ОУ (osh2HN = 3036).</summary>
        LogopedTotalOtherStudentCount = 3036,

        /// <summary>Имеется собственный логопедический кабинет (osh3HN = 3115).</summary>
        LogopCircumstance = 3115,

        /// <summary>Обучающиеся в собственном логопедическом кабинете (osh3KO = 3116).</summary>
        LogopCircumstanceTotalStudentCount = 3116,

        /// <summary>Обучающиеся в логопедических кабинетах других ОУ (osh2KO = 3117).</summary>
        LogopCircumstanceTotalOtherStudentCount = 3117,

        // Кружки (Rik76, раздел 10/11): value + 1 is the paid counterpart of each property, so
        // the values step by 2. The old Rik76 report names them QuantityOf...Clubs.
        /// <summary>Число технических кружков; 3201 - платные.</summary>
        CircleNumberTech = 3200,
        /// <summary>
        /// An alias has the same value as the member it names, so QuantityOfTechClubs ==
        /// CircleNumberTech is true (both 3200). A switch cannot list both as case labels, because
        /// that is a duplicate case and does not compile. ToString on 3200 may return either name,
        /// so code must not depend on which name it prints.
        /// </summary>
        QuantityOfTechClubs = CircleNumberTech,

        /// <summary>в них обучающихся; 3203 - платные.</summary>
        CircleNumberStudentsTech = 3202,
        /// <summary>
        /// The paid counterpart 3203 (3202 + 1) has no member of its own. (OuPropertyType)3203 is
        /// still a valid value, and its ToString gives the digits "3203" rather than a name.
        /// </summary>
        QuantityOfTechClubsLearners = CircleNumberStudentsTech,

        /// <summary>Число эколого-биологических кружков; 3205 - платные.</summary>
        CircleNumberBiology = 3204,
        QuantityOfEcologyClubs = CircleNumberBiology,

        /// <summary>в них обучающихся; 3207 - платные.</summary>
        CircleNumberStudentsBiology = 3206,
        QuantityOfEcologyClubsLearners = CircleNumberStudentsBiology,

        /// <summary>Число туристско-краеведческих кружков; 3209 - платные.</summary>
        CircleNumberTourist = 3208,
        /// <summary>
        /// The tourist pair starts at 3208, four past the ecology pair at 3204. Each kind of club
        /// takes four consecutive numbers: clubs, paid clubs, learners and paid learners, here
        /// 3208..3211.
        /// </summary>
        QuantityOfTourClubs = CircleNumberTourist,

        /// <summary>в них обучающихся; 3211 - платные.</summary>
        CircleNumberStudentsTourist = 3210,
        QuantityOfTourClubsLearners = CircleNumberStudentsTourist,

        /// <summary>Число спортивных кружков; 3213 - платные.</summary>
        CircleNumberSport = 3212,
        /// <summary>
        /// Enum.GetValues returns one entry per name, so 3212 appears twice, once for
        /// CircleNumberSport and once for this alias, as does each other club value with an alias.
        /// Code that builds one row per value from it must drop the duplicates.
        /// </summary>
        QuantityOfSportClubs = CircleNumberSport,

        /// <summary>в них обучающихся; 3215 - платные.</summary>
        CircleNumberStudentsSport = 3214,
        /// <summary>
        /// Enum.IsDefined(typeof(OuPropertyType), 3215) is false, because only 3214 is named. A
        /// check that accepts only defined values would reject every paid counterpart read as value
        /// + 1.
        /// </summary>
        QuantityOfSportClubsLearners = CircleNumberStudentsSport,

        /// <summary>Число кружков художественного творчества; 3217 - платные.</summary>
        CircleNumberArt = 3216,
        QuantityOfArtClubs = CircleNumberArt,

        /// <summary>в них обучающихся; 3219 - платные.</summary>
        CircleNumberStudentsArt = 3218,
        QuantityOfArtClubsLearners = CircleNumberStudentsArt,

        /// <summary>Число других кружков; 3221 - платные.</summary>
        CircleNumberOther = 3220,
        /// <summary>
        /// Other clubs take 3220 and learners 3222, with paid counts at 3221 and 3223. A new club
        /// kind added after this block would need to start at 3226 or above to avoid the 3224/3225
        /// pair below.
        /// </summary>
        QuantityOfOtherClubs = CircleNumberOther,

        /// <summary>в них обучающихся; 3223 - платные.</summary>
        CircleNumberStudentsOther = 3222,
        /// <summary>
        /// This is the last alias. CircleStudents2More (3224) has only its own name, and its paid
        /// counterpart 3225 is the highest value the club reading can reach.
        /// </summary>
        QuantityOfOtherClubsLearners = CircleNumberStudentsOther,

        /// <summary>из них занимаются в 2 и более кружках; 3225 - платные.</summary>
        CircleStudents2More = 3224
    }
}
