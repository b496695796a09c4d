// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Папка свойств паспорта ОУ (справочник OuPropertyFolderEx). OuPropertyDao binds the value
    /// as ou_property_type.parent_folder_id, i.e. it is the folder's row id; error messages use
    /// the member name (ToString) as the folder path.
    /// </summary>
    public enum OuPropertyFolder
    {
        /// <summary>Сведения для государственной отчётности.</summary>
        GosReport,

        SchoolNumber,

        // Папки таблиц отчёта ОШ-1 (старого).
        StrokaOkrug,

        Row1,

        Stroka0401,

        Row63,

        Row43,

        StrokaOU,

        // Папки таблиц отчёта ОШ-1 2009 года.
        Osh1_2009_T3,

        Osh1_2009_T4,

        Osh1_2009_T6,

        Osh1_2009_T8,

        Osh1_2009_T9,

        Osh1_2009_T14,

        Osh1_2009_T16
    }
}
