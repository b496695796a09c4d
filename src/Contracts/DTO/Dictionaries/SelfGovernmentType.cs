// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Форма самоуправления ОУ (OuControlForm.SelfGovernmentType, ключ OuPassport.ControlForms).
    /// OuPassport builds a dictionary from Enum.GetValues of this type, so no two members may
    /// share a value (no aliases).
    /// </summary>
    public enum SelfGovernmentType
    {
        /// <summary>Управляющий совет.</summary>
        ManagingBoard,

        Ttyuou,

        /// <summary>Органы ученического самоуправления.</summary>
        SelfGovernment,

        /// <summary>Общее собрание учащихся.</summary>
        StudentsMeeting
    }
}
