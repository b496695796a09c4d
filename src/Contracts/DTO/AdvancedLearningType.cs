// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Профиль углублённого изучения предмета (занятие, справочник AdvancedLearningTypeEx).
    /// </summary>
    public enum AdvancedLearningType
    {
        /// <summary>
        /// Гуманитарный профиль: в отчёте ОШ-1 строка 01 "Гуманитарный - всего".
        /// </summary>
        Humanitarian,

        /// <summary>
        /// Прежнее имя гуманитарного профиля (ОШ-1 до 2009 года).
        /// </summary>
        Anotherscience = Humanitarian
    }
}
