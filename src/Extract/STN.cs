/*
 * Each dictionary gets one public const, grouped by the prefixes D_, DX_, DS_ or no prefix, and
 * almost every value repeats the constant's own name. Because these are const fields, their values
 * are copied into each calling assembly at compile time, so changing a value requires rebuilding
 * the assemblies that use it.
 */
namespace DB.Extract
{
// Это константы для наименования кэшей словарей 
public class STN
    {
        public const string APPLICATION_SERVER = "APPLICATION_SERVER";
        public const string AREA_IN_FEDERAL_PLAN = "AREA_IN_FEDERAL_PLAN";
        public const string CLASS_TYPE_IN_FEDERAL_PLAN = "CLASS_TYPE_IN_FEDERAL_PLAN";
        public const string FEDERAL_STUDY_PLAN = "FEDERAL_STUDY_PLAN";
        public const string GROUP_IN_FEDERAL_PLAN = "GROUP_IN_FEDERAL_PLAN";
        public const string KLADR = "KLADR";
        public const string MUO_PROPERTY_FOLDER = "MUO_PROPERTY_FOLDER";
        public const string MUO_PROPERTY_TYPE = "MUO_PROPERTY_TYPE";
        public const string OU_PROPERTY_FOLDER = "OU_PROPERTY_FOLDER";
        public const string OU_PROPERTY_TYPE = "OU_PROPERTY_TYPE";
        public const string STUDY_YEAR = "STUDY_YEAR";
        public const string TERRITORY = "TERRITORY";
        /// <summary>
        /// The name ends in a lower-case e while the value is all upper case, so code must use the
        /// identifier exactly as spelled.
        /// </summary>
        public const string D_VISION_TYPe = "D_VISION_TYPE";
        public const string DS_LANGUAGE_TYPE = "DS_LANGUAGE_TYPE";
        public const string DS_OCCUPATION_TYPE = "DS_OCCUPATION_TYPE";
        public const string DX_ADVANCED_LEARNING_TYPE = "DX_ADVANCED_LEARNING_TYPE";
        public const string DX_CLASS_MASTER_TYPE = "DX_CLASS_MASTER_TYPE";
        public const string DX_CLASS_TYPE = "DX_CLASS_TYPE";
        public const string DX_CONTACT_TYPE = "DX_CONTACT_TYPE";
        public const string DX_CORRECTION_CLASS_TYPE = "DX_CORRECTION_CLASS_TYPE";
        public const string DX_DEVELOPMENT_DEVIATION_TYPE = "DX_DEVELOPMENT_DEVIATION_TYPE";
        public const string DX_DOCUMENT_TYPE = "DX_DOCUMENT_TYPE";
        public const string DX_EDUCATION_FORM_TYPE = "DX_EDUCATION_FORM_TYPE";
        public const string DX_EDUCATION_TYPE = "DX_EDUCATION_TYPE";
        public const string DX_GRADUATE_DOCUMENT_TYPE = "DX_GRADUATE_DOCUMENT_TYPE";
        public const string DX_GRADUATE_TYPE = "DX_GRADUATE_TYPE";
        public const string DX_GROUP_SUBJECT = "DX_GROUP_SUBJECT";
        public const string DX_JOB = "DX_JOB";
        public const string DX_JOB_TYPE = "DX_JOB_TYPE";
        public const string DX_JURIDICAL_FORM_TYPE = "DX_JURIDICAL_FORM_TYPE";
        public const string DX_LEAVING_PLACE_TYPE = "DX_LEAVING_PLACE_TYPE";
        public const string DX_LEAVING_REASON_TYPE = "DX_LEAVING_REASON_TYPE";
        public const string DX_LESSON_TYPE = "DX_LESSON_TYPE";
        public const string DX_MUO_PROPERTY_TYPE = "DX_MUO_PROPERTY_TYPE";
        public const string DX_ORDER_TYPE = "DX_ORDER_TYPE";
        public const string DX_OSH_LEAVING_REASON = "DX_OSH_LEAVING_REASON";
        public const string DX_OU_CLASS = "DX_OU_CLASS";
        public const string DX_OU_PROPERTY_TYPE = "DX_OU_PROPERTY_TYPE";
        public const string DX_OU_SUBCLASS = "DX_OU_SUBCLASS";
        public const string DX_PARENT_TYPE = "DX_PARENT_TYPE";
        public const string DX_PROPERTY_TYPE = "DX_PROPERTY_TYPE";
        public const string DX_REPORT_TYPE = "DX_REPORT_TYPE";
        public const string DX_RIK83_SUBJECT_TYPE = "DX_RIK83_SUBJECT_TYPE";
        public const string DX_SELF_GOVERNMENT_TYPE = "DX_SELF_GOVERNMENT_TYPE";
        public const string DX_SETTLEMENT_TYPE = "DX_SETTLEMENT_TYPE";
        public const string DX_SMENA_TYPE = "DX_SMENA_TYPE";
        public const string DX_SPECIALIZATION = "DX_SPECIALIZATION";
        public const string DX_STANDARD_MARK_TYPE = "DX_STANDARD_MARK_TYPE";
        public const string DX_STATUS_TYPE = "DX_STATUS_TYPE";
        public const string DX_STUDYING_SCHEDULE = "DX_STUDYING_SCHEDULE";
        public const string DX_STUDY_PERIOD_TYPE = "DX_STUDY_PERIOD_TYPE";
        public const string DX_STUDY_TYPE = "DX_STUDY_TYPE";
        public const string DX_TEST_PARTICIPANTS_TYPE = "DX_TEST_PARTICIPANTS_TYPE";
        public const string DX_WORKER_AWARD_TYPE = "DX_WORKER_AWARD_TYPE";
        public const string D_ACHIEVEMENT_LEVEL_TYPE = "D_ACHIEVEMENT_LEVEL_TYPE";
        public const string D_ACHIEVEMENT_RESULT_TYPE = "D_ACHIEVEMENT_RESULT_TYPE";
        public const string D_ACTION_TYPE = "D_ACTION_TYPE";
        public const string D_AFTER_SCHOOL_ACTIVITY_TYPE = "D_AFTER_SCHOOL_ACTIVITY_TYPE";
        public const string D_ATTITUDE_TO_MILITARY = "D_ATTITUDE_TO_MILITARY";
        public const string D_ATT_REASON_DOCUMENT_TYPE = "D_ATT_REASON_DOCUMENT_TYPE";
        public const string D_BEARING_TYPE = "D_BEARING_TYPE";
        public const string D_BEHAVIOR_DEVIATION_TYPE = "D_BEHAVIOR_DEVIATION_TYPE";
        public const string D_BOSS_INSTITUTION_TYPE = "D_BOSS_INSTITUTION_TYPE";
        public const string D_CABINET_SECURITY = "D_CABINET_SECURITY";
        public const string D_CITIZENSHIP_TYPE = "D_CITIZENSHIP_TYPE";
        public const string D_CLASS_PROFILE_TYPE = "D_CLASS_PROFILE_TYPE";
        public const string D_CONTACT_LOCATION_TYPE = "D_CONTACT_LOCATION_TYPE";
        public const string D_EDUCATED_IN = "D_EDUCATED_IN";
        public const string D_EDUCATION_DOCUMENT_TYPE = "D_EDUCATION_DOCUMENT_TYPE";
        public const string D_EDUCATION_DOC_TYPE = "D_EDUCATION_DOC_TYPE";
        public const string D_FAMILY_FEATURE_TYPE = "D_FAMILY_FEATURE_TYPE";
        public const string D_FAMILY_INCOME_TYPE = "D_FAMILY_INCOME_TYPE";
        public const string D_FAMILY_MEMBER_TYPE = "D_FAMILY_MEMBER_TYPE";
        public const string D_FLAT_TYPE = "D_FLAT_TYPE";
        public const string D_HEALTH_DEVIATION_TYPE = "D_HEALTH_DEVIATION_TYPE";
        public const string D_HEALTH_GROUP_TYPE = "D_HEALTH_GROUP_TYPE";
        public const string D_HEARING_TYPE = "D_HEARING_TYPE";
        public const string D_INVALID_TYPE = "D_INVALID_TYPE";
        public const string D_JOB_CHARACTER = "D_JOB_CHARACTER";
        public const string D_JURIDICAL_FORM_TYPE = "D_JURIDICAL_FORM_TYPE";
        public const string D_LANGUAGE_KNOWLEDGE_TYPE = "D_LANGUAGE_KNOWLEDGE_TYPE";
        public const string D_MARITAL_STATUS_TYPE = "D_MARITAL_STATUS_TYPE";
        public const string D_ORPHAN_HOME_TYPE = "D_ORPHAN_HOME_TYPE";
        /// <summary>
        /// The value ends in TYP and is thirty characters long, one short of the identifier, so a
        /// key built from the identifier's text does not equal this value.
        /// </summary>
        public const string D_OUT_CLASS_ACTIVITY_PLACE_TYPE = "D_OUT_CLASS_ACTIVITY_PLACE_TYP";
        public const string D_OUT_CLASS_ACTIVITY_TYPE = "D_OUT_CLASS_ACTIVITY_TYPE";
        public const string D_OU_DOCUMENT_TYPE = "D_OU_DOCUMENT_TYPE";
        public const string D_OU_SELF_CONTROL_TYPE = "D_OU_SELF_CONTROL_TYPE";
        public const string D_PARENT_CONTROL_ORGAN = "D_PARENT_CONTROL_ORGAN";
        public const string D_PARENT_CONTROL_TYPE = "D_PARENT_CONTROL_TYPE";
        public const string D_PEDAGOGICAL_CONTROL_TYPE = "D_PEDAGOGICAL_CONTROL_TYPE";
        public const string D_PEDAGOG_CONTROL_ORGAN = "D_PEDAGOG_CONTROL_ORGAN";
        public const string D_POST_GRADUATE_EDUCATION_TYPE = "D_POST_GRADUATE_EDUCATION_TYPE";
        public const string D_PRIKAZ_ORGAN_TYPE = "D_PRIKAZ_ORGAN_TYPE";
        public const string D_PROPERTY_TYPE = "D_PROPERTY_TYPE";
        public const string D_PT_LESSON_GROUP_TYPE = "D_PT_LESSON_GROUP_TYPE";
        public const string D_QUALIFICATION_TYPE = "D_QUALIFICATION_TYPE";
        public const string D_REASON_DOCUMENT_TYPE = "D_REASON_DOCUMENT_TYPE";
        public const string D_RETRAINING_DOCUMENT_TYPE = "D_RETRAINING_DOCUMENT_TYPE";
        public const string D_SCHOOL_PREPARATION = "D_SCHOOL_PREPARATION";
        public const string D_SELF_CONTROL_ORGAN_TYPE = "D_SELF_CONTROL_ORGAN_TYPE";
        public const string D_SERVICES_CONTROL_ORGAN = "D_SERVICES_CONTROL_ORGAN";
        public const string D_SERVICES_CONTROL_TYPE = "D_SERVICES_CONTROL_TYPE";
        public const string D_SOCIAL_PRIV_REASON_DOC_TYPE = "D_SOCIAL_PRIV_REASON_DOC_TYPE";
        public const string D_SPEECH_DEFECT_TYPE = "D_SPEECH_DEFECT_TYPE";
        public const string D_STUDENT_BONUS_TYPE = "D_STUDENT_BONUS_TYPE";
        public const string D_STUDENT_CONTROL_ORGAN = "D_STUDENT_CONTROL_ORGAN";
        public const string D_STUDENT_CONTROL_TYPE = "D_STUDENT_CONTROL_TYPE";
        public const string D_SUBJECT_AREA = "D_SUBJECT_AREA";
        public const string D_SUBJECT_VACANCY_TYPE = "D_SUBJECT_VACANCY_TYPE";
        public const string D_UPGRADE_TYPE = "D_UPGRADE_TYPE";
        public const string D_UPG_ORGANISATION_TYPE = "D_UPG_ORGANISATION_TYPE";
        public const string D_VACATION_TYPE = "D_VACATION_TYPE";
        public const string D_WHERE_FROM_TYPE = "D_WHERE_FROM_TYPE";
        public const string D_WORKERS_CONTROL_ORGAN = "D_WORKERS_CONTROL_ORGAN";
        public const string D_WORKERS_CONTROL_TYPE = "D_WORKERS_CONTROL_TYPE";
        public const string D_WORKER_AWARD_SUB_TYPE = "D_WORKER_AWARD_SUB_TYPE";
        public const string D_WORKER_BONUS_TYPE = "D_WORKER_BONUS_TYPE";
        public const string D_WORKER_RATING = "D_WORKER_RATING";
        public const string REASON_TO_PLACE_TYPE = "REASON_TO_PLACE_TYPE";
}
}
