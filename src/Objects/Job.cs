/*
 * A school position with a name, a group type and a post category; ToString shows only the name.
 * Numeric id constants are kept alongside it. The nested InnerIdValue class lists position codes
 * and code sets, and several outer constants are defined as aliases of those codes, so changing a
 * nested value also changes its alias.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{

    [RussianNames("Должность в школе", "")]
    public class Job : StuderObject
    {
        [RussianNames("Должность", "")]
        public virtual string PositionName { get; set; }

        [RussianNames("Тип должности", "")]
        public virtual JobGroupType JobGroup { get; set; }

        [RussianNames("Категория работника", "")]
        public virtual JobPost JobPost { get; set; }

        public override string ToString()
        {
            // Returns null when PositionName is unset.
            return PositionName;
        }

        // Медицинский и психологический персонал (Д-9)
        public const long Orthoped = 96;
        public const long Okulist = 97;
        /// <summary>
        /// These are aliases of InnerIdValue members: PsychologEducation is 27, SeniorNurse is 89
        /// and MedicalSister is 49, and each follows its nested value.
        /// </summary>
        public const long PsychologEducation = InnerIdValue.PedagogPsycholog;
        public const long PsychologUsual = 98;
        public const long Surgeon = 99;
        public const long SeniorNurse = InnerIdValue.ElderNurse;
        public const long SeniorMidlePersonalNurse = 100;
        public const long MediclSisterOphtalmogist = 101;
        public const long MediclSisterPhysioTheropist = 102;
        public const long MedicalSister = InnerIdValue.Nurse;

        public class InnerIdValue
        {
            public const long Director = 1;
            public const long ZamDirectoraUVR = 80;
            public const long ZamDirectoraVR = 81;
            public const long ZamDirectoraNMR = 84;
            public const long ZamDirectoraAH = 85;
            /// <summary>
            /// Unlike the consts, the arrays are static fields. They can still name consts declared
            /// further down, such as ZamDirector (3) here or DoctorStomatolog (127) in Doctors,
            /// because const values are fixed at compile time.
            /// </summary>
            public static long[] ZamiDirectora={ZamDirector, 5, 80,81,82, 83, 84, 85, 138};
            public const long Zaveduyushiy = 2;
            public const long ZamDirector = 3;
            public const long Teacher = 10;
            public const long TeacherLogoped = 13;
            public const long Logoped = 14;
            public const long MasterIdustrialTraining = 17;
            public const long SocialPedagog = 26;
            public const long PedagogPsycholog = 27;
            /// <summary>
            /// Vospitateli holds raw numbers only, with no named constants behind them.
            /// </summary>
            public static long[] Vospitateli={23,24,25};
            public const long Bibliotekar = 40;
            public const long GlavBuh = 43;
            public const long Doctor = 47;
            public const long Feldsher = 48;
            public const long Nurse = 49;
            //медицинские сестры
            public const long ZavBibliotekoj = 89;
            public const long DoctorPsychiatr = 92;
            public const long DoctorPediatr = 94;
            public const long DoctorNevrolog = 95;
            public static long[] Doctors = new[] { DoctorPsychiatr, DoctorPediatr, DoctorNevrolog, DoctorStomatolog, Doctor};

            public const long ElderNurse = 89;
            public const long DieticNurse = 90;
            public const long JuniorNurse=106;
            public const long MassageNurse = 105;
            /// <summary>
            /// Nurses ends with Nurse (49), the same value that MedicalSister aliases in the outer
            /// class.
            /// </summary>
            public static long[] Nurses = new[] { ElderNurse, DieticNurse, MassageNurse, JuniorNurse, Nurse };
            public const long DoctorStomatolog = 127;
            public const long Tutor=150;
        }

    }
}
