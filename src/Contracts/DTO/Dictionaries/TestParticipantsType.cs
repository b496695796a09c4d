// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Какие классы участвуют в тестировании (справочник DX_TEST_PARTICIPANTS_TYPE).
    /// TestParticipantsTypeExtensions.ClassTypes gives the class types of each value.
    /// </summary>
    public enum TestParticipantsType
    {
        /// <summary>
        /// Выпускники основной школы: 9 классы.
        /// </summary>
        Class9,

        /// <summary>
        /// Выпускники средней школы: 11 и 12 классы.
        /// </summary>
        Class11
    }
}
