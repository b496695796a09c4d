using System;

// ReSharper disable once CheckNamespace
namespace Contracts
{
    /// <summary>
    /// Уровень привилегии: на каких типах серверов право может действовать. Флаги Ou, Local (МУО)
    /// и Center отбираются серверами (OuServerInfo, MuoServerInfo, CenterServerInfo); остальные
    /// члены - их сочетания, которые каталог привилегий присваивает правам.
    /// </summary>
    [Flags]
    public enum PrivilegeLevel
    {
        /// <summary>
        /// Ни на одном сервере (право, которого ни у кого не должно быть).
        /// </summary>
        NoPrivilege = 0,

        Ou = 1,

        Local = 2,

        Center = 4,

        /// <summary>
        /// Просмотр: на любом сервере.
        /// </summary>
        VisualizePrivilege = Ou | Local | Center,

        /// <summary>
        /// Создание и изменение данных ОУ: только на сервере ОУ.
        /// </summary>
        CreateUpdatePrivilege = Ou,

        /// <summary>
        /// Права органа управления образованием (статус ОУ, характеристики МУО, создание ОУО).
        /// </summary>
        SetCustomPrivilege = Local | Center,

        /// <summary>
        /// Тестовые права каталога: на любом сервере.
        /// </summary>
        PrivilegeTest = Ou | Local | Center,

        SysAdmin = Ou | Local | Center
    }
}
