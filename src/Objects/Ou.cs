/*
 * Holds one stored educational-institution record: its code, full and short names, work-place
 * server, passport, study programme and active flag. It converts to and from passport DTOs and to
 * a summary DTO. Its many boolean flags sort the institution into kinds by reading only the
 * passport's OuClass, OuSubclass, IsCity and SettlementType values. Most flags first call the
 * IsPassportFilled extension at the bottom, so a missing passport, class or subclass makes them
 * false. SchoolType combines IsFullSchool, IsBeginnerSchool and IsBasicSchool into one value.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;

namespace DB.Objects
{
    /// <summary>
    /// ОУ
    /// </summary>
    [RussianNames("ОУ")]
    public class Ou : VersionedStuderObject
    {
        /// <summary>
        /// Код по КИАСУО
        /// </summary>
        [RussianNames("Код по КИАСУО")]
        public virtual string KiasuoCode
        {
            // Overwritten by UpdateFromDto from GeneralData.KiasuoCode, and passed to both DTO
            // builders and to KiasuoCodeAndName.
            get;
            set;
        }

        /// <summary>
        /// Название
        /// </summary>
        [RussianNames("Название")]
        public virtual string OuName
        {
            // Overwritten by UpdateFromDto from GeneralData.Name and carried into both
            // DtoOuPassport and DtoOu.
            get;
            set;
        }

        /// <summary>
        /// Краткое название
        /// </summary>
        [RussianNames("Краткое название")]
        public virtual string OuShortName
        {
            // KiasuoCodeAndName uses this short name rather than OuName.
            get;
            set;
        }

        /// <summary>
        /// Вычислительный сервер
        /// </summary>
        [RussianNames("Рабочее место")]
        public virtual SchoolAppServer ApplicationServer
        {
            get;
            set;
        }

        /// <summary>
        /// Паспорт ОУ
        /// </summary>
        [RussianNames("Паспорт ОУ")]
        public virtual OuPassport Passport
        {
            // Every classification flag reads this object. When it is null, each flag returns
            // false, SchoolType returns Unknown and GetPassportDto returns null.
            get;
            set;
        }

        /// <summary>
        /// Программа обучения
        /// </summary>
        [RussianNames("Программа обучения")]
        public virtual StudyingSchedule? StudyingSchedule
        {
            get;
            set;
        }

        public virtual bool IsActive
        {
            // UpdateFromDto never changes this flag. It leaves the entity only through ToDto.
            get;
            set;
        }//IsActive

        public virtual DtoOuPassport GetPassportDto()
        {
            // With no passport there is nothing to convert, so callers get null rather than a DTO
            // with empty passport data.
            if (Passport == null)
            {
                return null;
            }

            // Id, names, code and version come from this entity, not from the passport, so the DTO
            // shows the entity's current values for them.
            return Passport.ToDto(Id, OuName, OuShortName, KiasuoCode, Version);
        }

        public virtual void UpdateFromDto(DtoOuPassport p)
        {
            // A missing DTO or missing GeneralData leaves the entity unchanged instead of clearing
            // any field.
            if (p == null || p.GeneralData == null)
            {
                return;
            }

            // Only these three fields are copied, and null values inside GeneralData are copied as
            // they are. Passport contents, the active flag and the other properties are not
            // touched here.
            OuName = p.GeneralData.Name;
            OuShortName = p.GeneralData.ShortName;
            KiasuoCode = p.GeneralData.KiasuoCode;
        }

        #region Тип ОУ

        /// <summary>
        /// Коррекционная
        /// </summary>
        public virtual bool IsCorrectionSchool
        {
            get
            {
                // The passport, its class and its subclass must all be set; if any is missing the
                // answer is false, even for classes whose rule below ignores the subclass.
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // For special correction and disciplinary institutions the class alone decides.
                // Preschool and orphan classes count unless the subclass is one of the listed
                // exclusions. The health-treatment class counts only with one of three listed
                // subclasses. Example: OrphanInstitution with OrphanInstitution_Internat gives
                // false, while OrphanInstitution with any other subclass gives true.
                if (Passport.OuClass == OuClass.SpecialCorrectionEducation
                    || Passport.OuClass == OuClass.EducationalInstitiutionForDisciplinarianRole
                    || (Passport.OuClass == OuClass.Preschool && (Passport.OuSubclass != OuSubclass.SpecializedEducationEducationalInstitutions_PMSC && Passport.OuSubclass != OuSubclass.SpecializedEducationEducationalInstitutions_PMSC_ped))
                    || (Passport.OuClass == OuClass.OrphanInstitution && (Passport.OuSubclass != OuSubclass.SpecializedEducationInstitutesPsyhoConvection
                    && Passport.OuSubclass != OuSubclass.SpecializedEducationInstitutesCare
                    && Passport.OuSubclass != OuSubclass.OrphanInstitution_Internat))
                    || (Passport.OuClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution && (Passport.OuSubclass == OuSubclass.HealthTreatmentAndRecoveryEducationalInstitution_Correction
                    || Passport.OuSubclass == OuSubclass.SatanoryForLongTimeDisease
                    || Passport.OuSubclass == OuSubclass.HolidayCampAndOtherHolidayInstitution_Correction))
                    )
                {
                    return true;
                }

                return false;
            }//get
        }//IsCorrectionSchool
        /// <summary>
        /// Школа обучения детей с ограниченными возможностями здоровья
        /// </summary>
        public virtual bool IsCorrectionLimitedHealth
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Same rule as IsCorrectionSchool, except that SatanoryForLongTimeDisease is not
                // accepted under the health-treatment class. Such an institution is therefore a
                // correction school but not a limited-health one.
                if (Passport.OuClass == OuClass.SpecialCorrectionEducation
                    || Passport.OuClass == OuClass.EducationalInstitiutionForDisciplinarianRole
                    || (Passport.OuClass == OuClass.Preschool && (Passport.OuSubclass != OuSubclass.SpecializedEducationEducationalInstitutions_PMSC && Passport.OuSubclass != OuSubclass.SpecializedEducationEducationalInstitutions_PMSC_ped))
                    || (Passport.OuClass == OuClass.OrphanInstitution && (Passport.OuSubclass != OuSubclass.SpecializedEducationInstitutesPsyhoConvection
                    && Passport.OuSubclass != OuSubclass.SpecializedEducationInstitutesCare
                    && Passport.OuSubclass != OuSubclass.OrphanInstitution_Internat))
                    || (Passport.OuClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution && (Passport.OuSubclass == OuSubclass.HealthTreatmentAndRecoveryEducationalInstitution_Correction
                    || Passport.OuSubclass == OuSubclass.HolidayCampAndOtherHolidayInstitution_Correction))
                    )
                {
                    return true;
                }

                return false;
            }//get
        }//IsCorrectionLimitedHealth

        /// <summary>
        /// Школа-интернат
        /// </summary>
        public virtual bool IsInternatSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Four classes count whatever their subclass, and the orphan class counts only
                // with OrphanInstitution_Internat. A subclass must still be present, because
                // IsPassportFilled requires one.
                if (Passport.OuClass == OuClass.SpecializedEducation
                    || Passport.OuClass == OuClass.FamilyEducationForm
                    || Passport.OuClass == OuClass.HolidayCampAndOtherHolidayInstitution
                    || Passport.OuClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution
                    || (Passport.OuClass == OuClass.OrphanInstitution
                    && Passport.OuSubclass == OuSubclass.OrphanInstitution_Internat))
                {
                    return true;
                }
                return false;
            }//get
        }//IsInternatSchool

        /// <summary>
        /// Обычная школа
        /// </summary>
        public virtual bool IsCommonSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Any subclass qualifies, including the lyceum, gymnasium and deep-study ones, so
                // this flag is also true alongside IsLicey, IsGymnasy and IsDeepStudy for
                // common-education institutions.
                return Passport.OuClass == OuClass.СommonEducation;
            }//get
        }//IsCommonSchool
        /// <summary>
        /// Кадетская школа
        /// </summary>
        public virtual bool IsCadetSchool
        {
            get
            {
                // Unlike most flags, only the class is required here. A missing subclass does not
                // make the answer false.
                if (Passport == null || !Passport.OuClass.HasValue)
                {
                    return false;
                }
                return Passport.OuClass == OuClass.MilitaryCadetUniversity;
            }//get
        }//IsCadetSchool

        /// <summary>
        /// Городская
        /// </summary>
        public virtual bool IsCitySchool
        {
            get
            {
                // Only a null passport is guarded against; class and subclass are not needed for
                // this answer.
                return Passport != null && Passport.IsCity;
            }//get
        }//IsCitySchool

        /// <summary>
        /// Лицей
        /// </summary>
        public virtual bool IsLicey
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // A lyceum is recognised in two places: the common-education class with its lyceum
                // subclass, or the specialized-education class with the cadet lyceum subclass. Any
                // other pairing, such as MilitaryCadetUniversity with the cadet lyceum subclass,
                // gives false.
                if (Passport.OuClass == OuClass.СommonEducation
                    && Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_Lyceum)
                {
                    return true;
                }
                if (Passport.OuClass == OuClass.SpecializedEducation
                    && Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetschoolLyceum)
                {
                    return true;
                }

                return false;
            }//get
        }//IsLicey
        
        /// <summary>
        /// Учреждения, осуществляющие содержание больных детей с затяжными хроническими соматическими заболеваниями
        /// </summary>
        public virtual bool IsSatanoryLongTimeDisease
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // The same subclass is accepted under three different classes. Under any other
                // class it gives false.
                if ((Passport.OuClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution
                    && Passport.OuSubclass == OuSubclass.SatanoryForLongTimeDisease)
                    || (Passport.OuClass == OuClass.SanatoriumBoardingSchool
                    && Passport.OuSubclass == OuSubclass.SatanoryForLongTimeDisease)
                    || (Passport.OuClass == OuClass.FamilyEducationForm
                    && Passport.OuSubclass == OuSubclass.SatanoryForLongTimeDisease))
                {
                    return true;
                }

                return false;
            }//get
        }//IsSatanoryLongTimeDisease

        /// <summary>
        /// Гимназия
        /// </summary>
        public virtual bool IsGymnasy
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Mirrors IsLicey: a common-education gymnasium or a specialized-education cadet
                // gymnasium.
                if (Passport.OuClass == OuClass.СommonEducation
                    && Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_Gymnasy)
                {
                    return true;
                }
                if (Passport.OuClass == OuClass.SpecializedEducation
                    && Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetGymnasy)
                {
                    return true;
                }

                return false;
            }//get
        }//IsGymnasy

        /// <summary>
        /// Школа с углубленным изучением предметов
        /// </summary>
        public virtual bool IsDeepStudy
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Mirrors IsLicey and IsGymnasy, using the deep-study subclass of each of the two
                // classes.
                if (Passport.OuClass == OuClass.СommonEducation
                    && Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_SpecializedDeepStudy)
                {
                    return true;
                }
                if (Passport.OuClass == OuClass.SpecializedEducation
                    && Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetSpecilaizedDepthStudy)
                {
                    return true;
                }

                return false;
            }//get
        }//IsDeepStudy
        #endregion

        /// <summary>
        /// Тип школа
        /// </summary>
        public virtual SchoolGraduateType SchoolType
        {
            get
            {
                // Starts at Unknown and runs the three checks in order, so a later match
                // overwrites an earlier one. Basic wins over BeginnerSchool, which wins over Full.
                // If nothing matches, or passport, class or subclass is missing, Unknown is
                // returned.
                SchoolGraduateType tmpSchoolGraduateType = SchoolGraduateType.Unknown;
                if (Passport != null && Passport.OuClass.HasValue && Passport.OuSubclass.HasValue)
                {
                    if (IsFullSchool())
                    {
                        tmpSchoolGraduateType = SchoolGraduateType.Full;
                    }
                    if (IsBeginnerSchool())
                    {
                        tmpSchoolGraduateType = SchoolGraduateType.BeginnerSchool;
                    }
                    if (IsBasicSchool())
                    {
                        tmpSchoolGraduateType = SchoolGraduateType.Basic;
                    }
                }
                return tmpSchoolGraduateType;
            }//get
        }//SchoolType

        /// <summary>
        /// Полные школы
        /// </summary>
        public virtual bool IsFullSchool()
        {
            bool result = false;
            // Every check below runs even after a match, and result only ever moves from false to
            // true, so the order of the checks does not change the answer.
            if (Passport == null || !Passport.OuClass.HasValue || !Passport.OuSubclass.HasValue)
            {
                return false;
            }
            if (Passport.OuClass == OuClass.СommonEducation
                && (Passport.OuSubclass == OuSubclass.СommonEducationInstitutions
                || Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_SpecializedDeepStudy
                || Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_Gymnasy
                || Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_Lyceum))
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SpecializedEducation
                && (Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetSpecilaizedDepthStudy
                || Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetGymnasy
                || Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetschoolLyceum))
            {
                result = true;
            }
            // The cadet class qualifies whatever its subclass. A subclass must still exist because
            // of the guard above.
            if (Passport.OuClass == OuClass.MilitaryCadetUniversity)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SanatoriumBoardingSchool
                && (Passport.OuSubclass == OuSubclass.SanatoriumBoardingSchool_Full))
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.FamilyEducationForm
                && Passport.OuSubclass == OuSubclass.FamilyEducationForm)
            {
                result = true;
            }
            return result;
        }//IsFullSchool

        /// <summary>
        /// Начальные школы, не имеющие ступень основного образования
        /// </summary>
        public virtual bool IsBeginnerSchool()
        {
            bool result = false;
            // Same guard as IsFullSchool: all three of passport, class and subclass must be
            // present.
            if (Passport == null || !Passport.OuClass.HasValue || !Passport.OuSubclass.HasValue)
            {
                return false;
            }
            if (Passport.OuClass == OuClass.СommonEducation
                && Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_PrimarySchool)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SpecializedEducation
                && Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_EconomyTech)
            {
                result = true;
            }
            // EducationInstitution qualifies whatever its subclass. IsYoung tests the same class,
            // so every such institution reports both.
            if (Passport.OuClass == OuClass.EducationInstitution)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SanatoriumBoardingSchool
                && Passport.OuSubclass == OuSubclass.PreschoolHealthImprovement)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.FamilyEducationForm
                && Passport.OuSubclass == OuSubclass.FamilyEducationForm_s)
            {
                result = true;
            }
            return result;
        }//IsBeginnerSchool

        /// <summary>
        /// Основные школы. Средняя школа, не имеющая ступени среднего (полного) образования
        /// </summary>
        public virtual bool IsBasicSchool()
        {
            bool result = false;
            // Each pair is checked on its own. A combination that also matched IsFullSchool or
            // IsBeginnerSchool would make SchoolType report Basic.
            if (Passport == null || !Passport.OuClass.HasValue || !Passport.OuSubclass.HasValue)
            {
                return false;
            }
            if (Passport.OuClass == OuClass.СommonEducation
                && Passport.OuSubclass == OuSubclass.СommonEducationInstitutions_BasicSchool)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SpecializedEducation
                && Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_Mensch)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.SanatoriumBoardingSchool
                && Passport.OuSubclass == OuSubclass.SanatoriumBoardingSchool_Bigdageds)
            {
                result = true;
            }
            if (Passport.OuClass == OuClass.FamilyEducationForm
                && Passport.OuSubclass == OuSubclass.FamilyEducationForm_2_gen)
            {
                result = true;
            }
            // The health-treatment class is accepted here only with the
            // HolidayCampAndOtherHolidayInstitution_Common subclass.
            if (Passport.OuClass == OuClass.HealthTreatmentAndRecoveryEducationalInstitution
                && Passport.OuSubclass == OuSubclass.HolidayCampAndOtherHolidayInstitution_Common)
            {
                result = true;
            }
            return result;
        }//IsBasicSchool

        /// <summary>
        /// Оздоровительные лагеря круглогодичного действия и лагеря с дневным пребыванием детей
        /// </summary>
        public virtual bool IsSummerInternat
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }

                // Only the specialized-education class with the
                // HolidayCampAndOtherHolidayInstitution_Cold subclass qualifies. The
                // HolidayCampAndOtherHolidayInstitution class itself is not tested here.
                if (Passport.OuClass == OuClass.SpecializedEducation
                    && Passport.OuSubclass == OuSubclass.HolidayCampAndOtherHolidayInstitution_Cold)
                {
                    return true;
                }

                return false;
            }//get
        }//IsSummerInternat

        /// <summary>
        /// Вечерняя школа
        /// </summary>
        public virtual bool IsEveningSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Any subclass counts, but one must be present because of IsPassportFilled.
                return Passport.OuClass == OuClass.EveningCommonEducation;
            }
        }//IsEveningSchool
        
        /// <summary>
        /// Код и название учреждения
        /// </summary>
        public virtual string KiasuoCodeAndName
        {
            get
            {
                // Joins code and short name with one space. string.Format writes a null argument
                // as an empty string, so a missing code gives a leading space.
                return string.Format("{0} {1}", KiasuoCode, OuShortName);
            }//get
        }//KiasuoCodeAndName

        /// <summary>
        /// Школа для детей с девиантным поведением
        /// </summary>
        public virtual bool IsDeviantSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }

                // Only the subclass is compared, so any class paired with DevientSubclass counts.
                return Passport.OuSubclass == OuSubclass.DevientSubclass;
            }//get
        }//IsDeviantSchool

        public virtual bool IsPsychoPedMedSocialSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }

                // The class is ignored. These two subclasses are the ones that keep preschool
                // institutions out of IsCorrectionSchool and IsCorrectionLimitedHealth, so for a
                // preschool this flag and those two are never true together.
                return Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_PMSC ||
                       Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_PMSC_ped;
            }
        }
        
        /// <summary>
        /// Учреждения для детей-сирот и детей, оставшихся без попечения родителей школы-интернаты для сирот
        /// </summary>
        public virtual bool IsOrphanSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                // Any subclass counts, which makes this broader than IsInternatSchool; that flag
                // accepts orphan institutions only with OrphanInstitution_Internat.
                return Passport.OuClass == OuClass.OrphanInstitution;
            }
        }//IsOrphanSchool

        /// <summary>
        /// Воспитательные учреждения для обучающихся
        /// </summary>
        public virtual bool IsYoung
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }
                return Passport.OuClass == OuClass.EducationInstitution;
            }
        }//IsYoung

        public virtual bool IsInternatNotCorrectionSchool
        {
            get
            {
                if (!this.IsPassportFilled())
                {
                    return false;
                }

                // Four specialized-education subclasses qualify. The cadet lyceum subclass is not
                // among them, although IsFullSchool accepts it under the same class.
                if (Passport.OuClass == OuClass.SpecializedEducation
                    && (Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_Mensch
                    || Passport.OuSubclass == OuSubclass.SpecializedEducationEducationalInstitutions_EconomyTech
                    || Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetSpecilaizedDepthStudy
                    || Passport.OuSubclass == OuSubclass.MilitaryCadetUniversities_CadetGymnasy))
                {
                    return true;
                }

                return false;
            }//get
        }//IsInternatNotCorrectionSchool

        public virtual DtoOu ToDto()
        {
            // Carries only identity, names, code and the active flag. Passport data is exposed
            // separately through GetPassportDto.
            return new DtoOu(Id, OuName, OuShortName, KiasuoCode, IsActive);
        }
    }//Ou

    /// <summary>
    /// Extension helpers for Ou. IsPassportFilled is the common guard used by most flags in Ou.
    /// </summary>
    public static class OuExtensions
    {
        /// <summary>
        /// Requires both class and subclass, so a passport with only a class counts as not filled.
        /// A null ou throws, because Passport is read without a check.
        /// </summary>
        public static bool IsPassportFilled(this Ou ou)
        {
            if (ou.Passport == null)
            {
                return false;
            }

            // These are nullable values that other members test with HasValue; comparing them with
            // null gives the same answer.
            return ou.Passport.OuClass != null && ou.Passport.OuSubclass != null;
        }

        /// <summary>
        /// Школы, расположенные в городе выделяются в отдельную группу.
        /// </summary>
        public static bool IsPGT(this Ou ou)
        {
            // A missing passport gives false rather than an error.
            if (ou.Passport == null)
            {
                return false;
            }

            // True only when SettlementType is Town. This reads a different passport field from
            // IsCitySchool, which uses IsCity.
            return ou.Passport.SettlementType == Contracts.DTO.Dictionaries.SettlementType.Town;
        }
    }
}
