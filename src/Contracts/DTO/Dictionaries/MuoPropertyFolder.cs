// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Папка свойств паспорта МОУО. The value is the folder's row id (MuoPropertyDao binds it as
    /// muo_property_type.parent_folder_id); no folder is named in code, so one root folder holds
    /// every property type.
    /// </summary>
    public enum MuoPropertyFolder
    {
        /// <summary>Сведения для государственной отчётности.</summary>
        GosReport
    }
}
