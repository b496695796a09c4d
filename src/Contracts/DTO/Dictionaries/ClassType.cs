/*
 * Enumerates class numbers from 0 to 13 as a byte, and gives most numbers several names. BLToolkit
 * maps a column to it through the MapValue attributes on ProfileGroup, and the RussianNames
 * attributes on the ClassN members supply display text.
 */
using Contracts.Attributes;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Many names share one value, so Enum.ToString and GetName on such a value may return any of
    /// its names; compare values, not name strings.
    /// </summary>
    public enum ClassType : byte
    {
        //10 классов
        [RussianNames("10", null, "В", null)]
        Class10 = 10,

        //11 классов
        [RussianNames("11", null, "В", null)]
        Class11 = 11,

        //12 классов
        [RussianNames("12", null, "В", "На {0} В", null)]
        Class12 = 12,

        //1 класс
        [RussianNames("1", null, "В", null)]
        Class1 = 1,

        //2 класса
        [RussianNames("2", null, "Во", null)]
        Class2 = 2,

        //7 классов
        [RussianNames("7", null, "В", null)]
        Class7 = 7,

        //8 классов
        [RussianNames("8", null, "В", null)]
        Class8 = 8,

        //9 классов
        [RussianNames("9", null, "В", "На {0} В", null)]
        Class9 = 9,

        /// <summary>
        /// Also the default of an unset ClassType field, and shared by Zero, Unknown and the other
        /// names on the first alias line.
        /// </summary>
        NoOne = 0,

        /// <summary>
        /// Prescool, Superarmy, Adulteries and Remote take the values 3 to 6, so those numbers
        /// carry no RussianNames attribute.
        /// </summary>
        Prescool = 3,

        Superarmy = 4,

        Adulteries = 5,

        Remote = 6,

        // Other names the callers use for the same class numbers; each line is one number.
        Zero = 0, Classless = 0, StarshiyGruppyDetskogoSada = 0, T0 = 0, PreSchool = 0, Preschool = 0, Unknown = 0,
        /// <summary>
        /// These aliases create no new values: Enum.Parse of any of these names gives the same
        /// number, and a switch cannot list two names of one value.
        /// </summary>
        _1 = 1, Number1 = 1, FirstClass = 1, First = 1, One = 1, ContractWorker = 1,
        _2 = 2, Number2 = 2, SecondClass = 2, Two = 2, TimeWorker = 2,
        _3 = 3, Number3 = 3, ThirdClass = 3, Three = 3, Pensioner = 3,
        _4 = 4, Number4 = 4, FourthClass = 4, Four = 4, Forth = 4, Class4 = 4, StudentHighFullTime = 4,
        _5 = 5, Number5 = 5, FifthClass = 5, Five = 5, Fifth = 5, PassOnly = 5,
        _6 = 6, Number6 = 6, SixthClass = 6, Six = 6, WhereGo = 6,
        _7 = 7, Number7 = 7, SeventhClass = 7, Seven = 7, WorkHistory = 7,
        _8 = 8, Number8 = 8, EighthClass = 8, Eight = 8, ClientNotificationOnly = 8,
        _9 = 9, Number9 = 9, NinthClass = 9, Nine = 9, Ninth = 9, Civil = 9,
        _10 = 10, Number10 = 10, TenthClass = 10, Ten = 10, Tenth = 10, Td = 10, WithoutMaterialBenefit = 10,
        _11 = 11, Number11 = 11, EleventhClass = 11, Eleven = 11, PublicWork = 11,
        _12 = 12, Number12 = 12, TwelveClass = 12, Twelve = 12, Twelveth = 12, Th = 12, Complekt_11_11456 = 12, PublicWorkStudent = 12,

        /// <summary>
        /// Class type a move-to-next-class order gives a pupil who leaves the top class.
        /// </summary>
        EndedTopParallel = 13, Out = 13, Graduate = 13
    }
}
