using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DB.Extract
{
    /// <summary>
    /// Which tables a new database gets and how: the dictionaries (the STN names) are copied whole,
    /// the dynamic tables are copied from their export tables (ExportTableName, with the same
    /// columns), which ScriptExp fills with the rows of the given application servers. Tables that
    /// belong to no server stay out: the replication tables (MIGRATION_RECORD, MIGRATION_MESSAGE,
    /// GENERATED_UPDATE, RECEIVED_UPDATE, UPDATE_QUEUE_ITEM; the extractor writes the new
    /// database's migration cycle itself), the movements between regions (DETAILED_MOVEMENT,
    /// SUMMARY_MOVEMENT), SCHOOL_BUS (it names no owner) and the dictionaries that are no STN name
    /// and that no copied row points at (DX_SEX, D_OU_REQUISITE_TYPE, D_PLACE_TYPE).
    /// </summary>
    public class ExtractLogic : IExtractLogic
    {
        public string Prefix { get; set; }

        /// <summary>
        /// Every STN value; APPLICATION_SERVER is among them, so the new database knows all servers,
        /// the parents its migration records point at included. D_ROLE_VISIBILITY, the two
        /// D_QUALIFICATION_UPGRADE_ dictionaries and EGE_SUBJECT are no STN names, but ROLES, the
        /// workers' upgrades and retrainings, the EGE statistics and the test results point at them.
        /// </summary>
        public static readonly IList<string> StaticTableNames =
            typeof(STN).GetFields(BindingFlags.Public | BindingFlags.Static)
                       .Where(f => f.IsLiteral)
                       .Select(f => (string)f.GetRawConstantValue())
                       .Concat(new[] {"D_ROLE_VISIBILITY", "D_QUALIFICATION_UPGRADE_DOCUMEN", "D_QUALIFICATION_UPGRADE_REASON", "EGE_SUBJECT"})
                       .ToList();

        /// <summary>
        /// Table and the condition its rows are selected by, in fill order: a condition may read
        /// the export tables filled before it ({0} is the prefix, {1} the server id list). The
        /// foreign keys are created again once the rows are in, so every row a copied row points
        /// at must be copied too: the passport, workers, occupations, insurances and addresses are
        /// here because OU, OU_PASSPORT, WORKER and USERS point at them; the orders share the ids of
        /// their ORDER_INFO rows; the tests, mark types and calculated reports also take the rows
        /// that copied results, marks and jobs point at; the insurances, addresses and the pupils'
        /// after-school, deviation, family, orphan and XML rows come last, after the pupils, UKP
        /// and MUO passports that point at them.
        /// </summary>
        private static readonly string[,] dynamicTables =
            {
                {"SECURITY_KEY", "APPLICATION_SERVER_ID in ({1})"},
                {"FLAGS", "APPLICATION_SERVER_ID in ({1})"},
                {"OU", "APPLICATION_SERVER_ID in ({1})"},
                {"OU_PASSPORT", "ID in (select PASSPORT_ID from {0}OU)"},
                {"WORKER", "OU_ID in (select ID from {0}OU)"},
                {"OCCUPATION", "ID in (select PRIMARY_OCCUPATION_ID from {0}WORKER) or WORKER_ID in (select ID from {0}WORKER)"},
                {"USERS", "APPLICATION_SERVER_ID in ({1})"},
                {"ROLES", "IS_DEFAULT = 1 or APPLICATION_SERVER_ID in ({1})"},
                {"ROLE_PRIVILEGE", "ROLE_ID in (select ID from {0}ROLES)"},
                {"USER_TO_ROLE", "USER_ID in (select ID from {0}USERS)"},
                {"OU_STATUS", "OU_ID in (select ID from {0}OU)"},
                {"OU_PROPERTY", "OU_ID in (select ID from {0}OU)"},
                {"STUDY_PLAN", "OU_ID in (select ID from {0}OU)"},
                {"CABINET_SECURITY", "OU_ID in (select ID from {0}OU)"},
                {"VACANCY", "OU_ID in (select ID from {0}OU)"},
                {"SCHOOL_PREPARATION", "OU_ID in (select ID from {0}OU)"},
                {"SCHOOL_PREPARATION_REPAIR", "SCHOOL_PREPARATION_ID in (select ID from {0}SCHOOL_PREPARATION)"},
                {"WEB_USER", "APPLICATION_SERVER_ID in ({1})"},
                {"MUO_PASSPORT", "APPLICATION_SERVER_ID in ({1})"},
                {"MUO_PROPERTY", "MUO_PASSPORT_ID in (select ID from {0}MUO_PASSPORT)"},
                {"REPORT_JOB", "APP_SERVER_ID in ({1})"},
                {"CALCULATED_REPORT", "APP_SERVER_ID in ({1}) or ID in (select CALCULATED_REPORT_ID from {0}REPORT_JOB)"},
                {"OU_DOCUMENT", "OU_PASSPORT_ID in (select ID from {0}OU_PASSPORT)"},
                {"OU_CONTROL_FORM", "OU_PASSPORT_ID in (select ID from {0}OU_PASSPORT)"},
                {"ORGANIZATION_IN_OU", "OU_PASSPORT_ID in (select ID from {0}OU_PASSPORT)"},
                {"FILIAL_INFO", "CHILD_OU_ID in (select ID from {0}OU) and PARENT_OU_ID in (select ID from {0}OU)"},
                {"EGE_STATISTIC", "OU_ID in (select ID from {0}OU)"},
                {"UKP", "OU_ID in (select ID from {0}OU)"},
                {"SUBJECT", "OU_ID is null or OU_ID in (select ID from {0}OU) or ID in (select SUBJECT_ID from EGE_SUBJECT)"},
                {"STAVKA", "WORKER_ID in (select ID from {0}WORKER)"},
                {"ATTESTATION", "WORKER_ID in (select ID from {0}WORKER)"},
                {"EDUCATION_DOCUMENT", "WORKER_ID in (select ID from {0}WORKER)"},
                {"FAMILY_MEMBER", "WORKER_ID in (select ID from {0}WORKER)"},
                {"FOREIGN_LANGUAGE", "WORKER_ID in (select ID from {0}WORKER)"},
                {"MILITARY_REGISTRATION", "WORKER_ID in (select ID from {0}WORKER)"},
                {"PART_TIME_STUDYING", "WORKER_ID in (select ID from {0}WORKER)"},
                {"POST_GRADUATE_DOCUMENT", "WORKER_ID in (select ID from {0}WORKER)"},
                {"QUALIFICATION_UPGRADE", "WORKER_ID in (select ID from {0}WORKER)"},
                {"RETRAINING", "WORKER_ID in (select ID from {0}WORKER)"},
                {"RIK83_DATA_HELPER", "WORKER_ID in (select ID from {0}WORKER)"},
                {"SOCIAL_PRIVILEGE", "WORKER_ID in (select ID from {0}WORKER)"},
                {"STAZH", "WORKER_ID in (select ID from {0}WORKER)"},
                {"VACATION", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_AWARD", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_BONUS", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_CONTACT", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_DOCUMENT", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_SUBJECT", "WORKER_ID in (select ID from {0}WORKER)"},
                {"WORKER_TO_ORDER", "WORKER_ID in (select ID from {0}WORKER)"},
                {"CLASS_COMPLECT", "STUDY_PLAN_ID in (select ID from {0}STUDY_PLAN)"},
                {"PROFILE_GROUP", "STUDY_PLAN_ID in (select ID from {0}STUDY_PLAN)"},
                {"STUDY_PLAN_FOR_CLASS", "STUDY_PLAN_ID in (select ID from {0}STUDY_PLAN)"},
                {"SUBJECT_HOURS", "STUDY_PLAN_ID in (select ID from {0}STUDY_PLAN_FOR_CLASS)"},
                {"SCHOOL_CLASS", "STUDY_PLAN_ID in (select ID from {0}STUDY_PLAN)"},
                {"STUDENT_GROUP", "SCHOOL_CLASS_ID in (select ID from {0}SCHOOL_CLASS)"},
                {"LESSONS_IN_GROUP", "STUDENT_GROUP_ID in (select ID from {0}STUDENT_GROUP)"},
                {"LESSON", "SUBJECT_HOURS_ID in (select ID from {0}SUBJECT_HOURS) or ID in (select LESSON_ID from {0}LESSONS_IN_GROUP)"},
                {"ORDER_INFO", "OU_ID in (select ID from {0}OU)"},
                {"BASE_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"STUDENT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"WORKER_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ARBITRARY_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ORDER_CANCEL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ARBITRARY_STUDENT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ASSIGN_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"BASE_GRANT_EXAM_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"GRANT_EXAM_BASIC_SCHOOL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"GRANT_EXAM_BASIC_EXTERN_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"GRANT_EXAM_FULL_SCHOOL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"GRANT_EXAM_FULL_EXTERN_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"CHANGE_STUDY_TYPE_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"CHANGE_TO_DEFAULT_STUDY_TYPE_OR", "ID in (select ID from {0}ORDER_INFO)"},
                {"CHANGE_TO_EXTERN_STUDY_TYPE_ORD", "ID in (select ID from {0}ORDER_INFO)"},
                {"CHANGE_TO_FAMILY_STUDY_TYPE_ORD", "ID in (select ID from {0}ORDER_INFO)"},
                {"CHANGE_TO_INDIVIDUAL_STUDY_ORDE", "ID in (select ID from {0}ORDER_INFO)"},
                {"EXCLUDE_STUDENT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"EXCLUDE_FROM_OU_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"LEAVE_OU_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"BASE_OU_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"BASIC_SCHOOL_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"BASIC_SCHOOL_EXTERN_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ORD_SPRAVKA_BASIC_EXTERN_OUT", "ID in (select ID from {0}ORDER_INFO)"},
                {"SPRAVKA_BASIC_SCHOOL_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"FULL_SCHOOL_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"FULL_SCHOOL_EXTERN_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ORD_SPRAVKA_FULL_EXTERN_OUT", "ID in (select ID from {0}ORDER_INFO)"},
                {"SPRAVKA_FULL_SCHOOL_OUT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"INCLUDE_STUDENT_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ENTER_NEW_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ENTER_OLD_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"MOVE_CLASS_UP_DOWN_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"MOVE_TO_NEXT_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"MOVE_TO_NEXT_EXTERN_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"STAY_ANOTHER_YEAR_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"TRIAL_MOVE_CANCEL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"TRIAL_MOVE_TO_NEXT_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"MOVE_TO_OTHER_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"MOVE_TO_PARALLEL_CLASS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"NAME_CHANGE_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"STUDENT_BONUS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ARBITRARY_WORKER_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"ATTESTATION_FINISHED_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"BUSINESS_TRIP_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"JOB_CANCEL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"DIRECTOR_CANCEL_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"JOB_SUGGESTED_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"JOB_GRANTED_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"DIRECTOR_GRANTED_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"JOB_SWITCH_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"VACATION_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"WORKER_BONUS_ORDER", "ID in (select ID from {0}ORDER_INFO)"},
                {"STUDENT", "OU_ID in (select ID from {0}OU)"},
                {"ACHIEVEMENT", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"AWARD", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"OUT_CLASS_ACTIVITY", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"PARENT", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"PHYSICAL_DATA", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_CONTACT", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_DOCUMENT", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_TO_ORDER", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_IN_OU", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_IN_CLASS", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"STUDENT_IN_CLASS_GROUP", "STUDENT_IN_CLASS_ID in (select ID from {0}STUDENT_IN_CLASS)"},
                {"STUDENT_IN_PROFILE", "STUDENT_IN_CLASS_ID in (select ID from {0}STUDENT_IN_CLASS)"},
                {"STUDENT_MARK", "STUDENT_ID in (select ID from {0}STUDENT)"},
                {"MARK_TYPE", "LESSON_ID in (select ID from {0}LESSON) or ID in (select MARK_TYPE_ID from {0}STUDENT_MARK)"},
                {"TEST_PARTICIPANT", "STUDENT_IN_CLASS_ID in (select ID from {0}STUDENT_IN_CLASS)"},
                {"TEST", "ORGANIZER_ID in ({1}) or ID in (select TEST_ID from {0}TEST_PARTICIPANT)"},
                {"TEST_SUBJECT", "TEST_ID in (select ID from {0}TEST)"},
                {"AFTER_SCHOOL", "ID in (select AFTER_BASIC_SCHOOL_ACTIVITY_ID from {0}STUDENT) or ID in (select AFTER_FULL_SCHOOL_ACTIVITY_ID from {0}STUDENT) or ID in (select AFTER_CORRECTION_SCHOOL_ACTIVIT from {0}STUDENT)"},
                {"DEVIATION", "ID in (select DEVIATION_ID from {0}STUDENT)"},
                {"FAMILY", "ID in (select FAMILY_ID from {0}STUDENT)"},
                {"ORPHAN", "ID in (select ORPHAN_ID from {0}STUDENT)"},
                {"XML_PROPERTIES", "ID in (select XML_PROPERTIES_ID from {0}STUDENT)"},
                {"MEDICAL_INSURANCE", "ID in (select MEDICAL_INSURANCE_ID from {0}WORKER) or ID in (select MEDICAL_INSURANCE_ID from {0}STUDENT)"},
                {"ADDRESS", "ID in (select ADDRESS_ID from {0}OU_PASSPORT) or ID in (select LIVE_ADDRESS_ID from {0}WORKER) or ID in (select REG_ADDRESS_ID from {0}WORKER) or ID in (select LIVE_ADDRESS_ID from {0}STUDENT) or ID in (select REG_ADDRESS_ID from {0}STUDENT) or ID in (select ADDRESS_ID from {0}UKP) or ID in (select ADDRESS_ID from {0}MUO_PASSPORT)"},
            };

        public static readonly IList<string> DynamicTableNames =
            Enumerable.Range(0, dynamicTables.GetLength(0)).Select(i => dynamicTables[i, 0]).ToList();

        /// <summary>
        /// One insert ... select per dynamic table, in DynamicTableNames order. The ids are numbers
        /// written into the text, because the statements are run as they are, without parameters.
        /// </summary>
        public IEnumerable<string> ScriptExp(IEnumerable<long> appServerIds)
        {
            var ids = string.Join(",", appServerIds.Select(id => id.ToString(CultureInfo.InvariantCulture)));
            for (var i = 0; i < dynamicTables.GetLength(0); i++)
            {
                var table = dynamicTables[i, 0];
                var condition = string.Format(dynamicTables[i, 1], Prefix, ids);
                yield return string.Format("insert into {0} select * from {1} where {2}", ExportTableName(table), table, condition);
            }
        }

        public string ExportTableName(string table)
        {
            return ExportTableName(Prefix, table);
        }

        /// <summary>
        /// Prefix + table, cut to the 31 characters a Firebird name may have; no two dynamic tables
        /// share a cut name.
        /// </summary>
        public static string ExportTableName(string prefix, string table)
        {
            var name = prefix + table;
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }
    }
}
