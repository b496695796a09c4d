using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид послевузовского образования, он же место учёбы без отрыва от производства (справочник D_POST_GRADUATE_EDUCATION_TYPE).
    /// </summary>
    [Serializable]
    public class PostGraduateEducationType : BaseDtoDictionaryItem
    {
    }
}
