// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид документа, удостоверяющего личность; ключ словарей Student.Documents и Worker.Documents.
    /// TestParticipantDao writes the value as a byte into an indexed HQL collection access, so
    /// it must fit in a byte.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>Паспорт гражданина РФ.</summary>
        Passport,
        PassportRuf = Passport,
        RFPassport = Passport,

        /// <summary>Свидетельство о рождении.</summary>
        BirthCertificate,
        BirthCert = BirthCertificate,
        RFCertificateOfBirth = BirthCertificate
    }
}
