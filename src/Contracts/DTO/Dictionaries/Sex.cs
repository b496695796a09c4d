// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Пол человека (Person.Sex).
    /// </summary>
    public enum Sex
    {
        Male,

        Female,
        Woman = Female
    }
}
