using Contracts.Attributes;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// ProfileGroup stores these numbers in CLASS_TYPE. Members are listed out of numeric order, so
    /// rely on the explicit values, never on position.
    /// </summary>
    public enum ClassType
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
        /// 0 is also the default of an unset ClassType.
        /// </summary>
        NoOne = 0,

        Prescool = 3,

        Superarmy = 4,

        Adulteries = 5,

        Remote = 6
    }
}
