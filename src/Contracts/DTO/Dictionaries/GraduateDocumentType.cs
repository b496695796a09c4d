// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Документ, полученный выпускником (AfterSchool.GraduateDocument). Members of each
    /// GraduatesDistribution switch stay distinct; Gold/GoldMedal, Silver/SilverMedal and
    /// Spravka/SpravkaBase are the same documents.
    /// </summary>
    public enum GraduateDocumentType
    {
        /// <summary>Аттестат.</summary>
        Attestat,

        /// <summary>Аттестат с отличием.</summary>
        Attestat5,

        Diplom,

        /// <summary>Справка об обучении.</summary>
        Spravka,
        SpravkaBase = Spravka,

        /// <summary>Аттестат с золотой медалью.</summary>
        Gold,
        GoldMedal = Gold,

        /// <summary>Аттестат с серебряной медалью.</summary>
        Silver,
        SilverMedal = Silver,

        AttestatWithAdvancedLevelStudy,

        CertificateAboutSecondaryEducation1,

        CertificateAboutSecondaryEducation2,

        CertificateAboutSecondaryEducation3,

        CertificateAboutSecondaryEducation4
    }
}
