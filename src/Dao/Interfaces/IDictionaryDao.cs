using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudyPlan;
using Contracts.QueryDesigner;
using DB.Objects;

namespace DB.Dao.Interfaces {
    /// <summary>
    /// Lookups over reference dictionaries; generic and Type/string overloads reach the same items,
    /// so each item type must derive from BaseDtoDictionaryItem.
    /// </summary>
    public interface IDictionaryDao {
        /// <summary>
        /// Получить список всех записей в справочнике
        /// </summary>
        IList<T> GetAll<T>() where T : BaseDtoDictionaryItem;

        /// <summary>
        /// Получить список всех записей в словаре
        /// </summary>
        IList<BaseDtoDictionaryItem> GetAll(Type type);

        /// <summary>
        /// Получить список всех записей в словаре
        /// </summary>
        IList<BaseDtoDictionaryItem> GetAll(string typeName);

        /// <summary>
        /// Получить список подклассов для класса
        /// </summary>
        /// <param name="cl">класс</param>
        IList<OuSubclassEx> GetSubclassList(OuClass cl);

        /// <summary>
        /// Получить список подтипов для типа выплат сотруднику
        /// </summary>
        /// <param name="type">тип</param>
        IList<WorkerAwardSubType> GetAwardSubList(WorkerAwardType type);


        /// <summary>
        /// Получить все должности сотруднике
        /// </summary>
        IList<Job> GetJobs();

        /// <summary>
        /// Получить федеральные учебные планы для данного типа класса
        /// </summary>
        /// <param name="classType">тип класса</param>
        IList<DtoFederalStudyPlan> GetFederalPlansByClassType(ClassType classType);

        /// <summary>
        /// получить список учебных годов  
        /// </summary>
        /// <param name="asc">признак сортировки (по возрастанию) </param>
        IList<DtoStudyYear> GetAllStudyYears(bool asc);

        /// <summary>
        /// Получить весь список элементов из словаря, отсортированных по коду
        /// </summary>
        IList<T> GetAllSorted<T>() where T : BaseDtoDictionaryItem;
        
        /// <summary>
        /// получить объект словаря по enum
        /// </summary>
        T GetEx<T>(Enum enumType);

        /// <summary>
        /// Получить список возможных мест выбытия для причины
        /// </summary>
        IList<LeavingPlaceTypeEx> GetLeavingPlaceList(LeavingReasonType reason);

        /// <summary>
        ///  проверяет, существует ли запись с данными из объекта item
        /// </summary>
        /// <param name="item">проверяемый объект</param>
        /// <returns>true - существует, false - не существует</returns>
        bool DictionaryItemExist(BaseDtoDictionaryItem item);

        /// <summary>
        /// Получить должность с заданным id
        /// </summary>
        Job GetJob(long id);

        /// <summary>
        /// получить список объектов словаря, не зависящих от их типа
        /// </summary>
        IList<DtoEnumDict> GetUntyped(Type type);

        /// <summary>
        /// Получить корневую папку для свойств МСУО
        /// </summary>
        MuoPropertyFolderEx GetRootMuoFolder();

        /// <summary>
        /// Получить дочерние папки свойств для заданной папки свойств МСУО
        /// </summary>
        /// <param name="folder">папка свойств МСУО</param>
        IList<MuoPropertyFolderEx> GetChildrenFolders(MuoPropertyFolder folder);
        
        /// <summary>
        /// Получить корневую папку для свойств ОУ
        /// </summary>
        OuPropertyFolderEx GetRootOuFolder();

        /// <summary>
        /// Получить дочерние папки свойств для заданной папки свойств ОУ
        /// </summary>
        /// <param name="ouPropertyFolder">папка свойств ОУ</param>
        IList<OuPropertyFolderEx> GetChildrenFolders(OuPropertyFolder ouPropertyFolder);
        
        /// <summary>
        /// Получить типы свойств для папки свойств ОУ
        /// </summary>
        /// <param name="folder">папка свойств ОУ</param>
        IList<OuPropertyTypeEx> GetOuPropertyTypes(OuPropertyFolder folder);

        /// <summary>
        /// Получить типы свойств для папки свойств МСУО
        /// </summary>
        /// <param name="folder">папка свойств МСУО</param>
        IList<MuoPropertyTypeEx> GetMuoPropertyTypes(MuoPropertyFolder folder);
    }
}
