using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Классы, ученики которых участвуют в тестировании данного типа.
    /// </summary>
    public static class TestParticipantsTypeExtensions
    {
        /// <summary>
        /// Never empty: TestParticipantDao binds the result as an "in (...)" list.
        /// </summary>
        public static IEnumerable<ClassType> ClassTypes(this TestParticipantsType type)
        {
            switch (type)
            {
                case TestParticipantsType.Class9:
                    return new[] { ClassType.Class9 };
                default:
                    return new[] { ClassType.Class11, ClassType.Class12 };
            }
        }
    }
}
