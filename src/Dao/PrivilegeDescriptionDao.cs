/*
 * Serves a fixed, in-code catalogue of privilege descriptions, where each entry pairs a Privilege
 * with a readable text and a PrivilegeLevel. The static array is the single source of data. Every
 * instance copies it in its constructor into a private dictionary keyed by Privilege. Get and
 * GetAll(Privilege[]) both look up through that dictionary, while the parameterless GetAll returns
 * the array itself in declaration order. Nothing is read from storage and, in the code shown, the
 * dictionary is only written during construction, so every instance answers every call with the
 * same data.
 */
using System.Collections.Generic;
using Contracts;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Read-only implementation of the description lookup. Its only per-instance state is the
    /// dictionary filled by the parameterless constructor, so an instance is ready for use as soon
    /// as it is created and needs no further setup call. Separate instances do not share the
    /// dictionary but all copy the one static array, so they return equal results.
    /// </summary>
    public class PrivilegeDescriptionDao : IPrivilegeDescriptionDao
    {        
        /// <summary>
        /// Looks up the entry registered for id and returns it, or returns null when the table has
        /// no entry for that value. The key is tested first because the dictionary indexer throws
        /// KeyNotFoundException for a missing key, so an unknown privilege gives null rather than
        /// an exception. Callers must expect null: GetAll(Privilege[]) handles it by substituting
        /// an empty description.
        /// </summary>
        public PrivilegeDescription Get(Privilege id)
        {
            // Keys are compared by value, so an entry declared as a cast integer literal is found
            // the same way as one declared through a named member. A value cast from any integer
            // that has no entry in the array falls into the null branch.
            return !descriptionHash.ContainsKey(id) ? null : descriptionHash[id];
        }

        /// <summary>
        /// Turns a list of privileges into transfer objects, one per input element, each carrying
        /// the privilege and its description text. The PrivilegeLevel stored in the table is not
        /// copied into the result, so callers that need the level must use Get or the parameterless
        /// GetAll. A privilege with no table entry still produces a DTO rather than being skipped,
        /// which keeps the output the same length as the input.
        /// </summary>
        public DtoPrivilegeDescription[] GetAll(Privilege[] privileges)
        {
            // Results are collected in input order, so position i of the returned array always
            // describes privileges[i]. Duplicate privileges in the input are not merged and
            // produce duplicate DTOs.
            var lst = new List<DtoPrivilegeDescription>();
            // A null privileges array makes foreach throw NullReferenceException. An empty array
            // skips the loop and yields an empty, non-null result array.
            foreach (Privilege privilege in privileges)
            {
                // Goes through Get, so it uses this instance's dictionary and receives null for
                // any privilege absent from the table.
                PrivilegeDescription descr = Get(privilege);
                // For input [UserManageLoggingView, a value with no entry], the first DTO carries
                // that entry's text and the second carries string.Empty, since descr is null.
                // Texts are passed exactly as stored, so the leading and trailing spaces written
                // into several entries, such as the StudyPlanList text, reach the caller
                // untrimmed.
                lst.Add(new DtoPrivilegeDescription(privilege, descr != null ? descr.Description : string.Empty));
            }
            // ToArray copies the list into a new array on each call, so each caller receives its
            // own array and changes to it do not affect later calls.
            return lst.ToArray();
        }

        /// <summary>
        /// Returns every entry in the table, in the order the array declares them. The result
        /// includes the entries built from cast integer literals and the ones with
        /// PrivilegeLevel.PrivilegeTest, NoPrivilege and SysAdmin levels. Callers that want only
        /// some levels must filter the result themselves.
        /// </summary>
        public IEnumerable<PrivilegeDescription> GetAll()
        {
            // The static array is returned directly rather than the dictionary's values, which
            // keeps declaration order. The same array object is handed to every caller of every
            // instance, because it is static.
            return descriptions;
        }

        /// <summary>
        /// One dictionary per instance, keyed by Privilege. The field initializer runs before the
        /// constructor body, so the dictionary already exists when the constructor starts adding
        /// entries to it.
        /// </summary>
        private readonly IDictionary<Privilege, PrivilegeDescription> descriptionHash = new Dictionary<Privilege, PrivilegeDescription>();

        /// <summary>
        /// Copies every entry of the static array into the dictionary, keyed by its Privilege.
        /// Dictionary.Add throws ArgumentException when a key is already present. Each Privilege
        /// value may therefore appear only once in the array, and this also counts values written
        /// as cast integer literals that may equal a named member. If two entries share a value,
        /// constructing the DAO fails.
        /// </summary>
        public PrivilegeDescriptionDao()
        {
            // Entries are added in declaration order. Because Add is used rather than the indexer,
            // a repeated key raises an exception instead of letting the later entry silently
            // replace the earlier one.
            foreach (var description in descriptions)
                descriptionHash.Add(description.Privilege, description);
        }        

        /// <summary>
        /// The full description table, built once when the type is first used and shared by all
        /// instances. Each entry supplies a privilege, its display text and a PrivilegeLevel. The
        /// #region blocks only group entries in the source and have no effect at run time, so
        /// nesting or moving them does not change behaviour. Some keys are named Privilege members
        /// and others are integer literals cast to Privilege; both kinds are stored and looked up
        /// alike. Texts are kept exactly as written, including their spaces. A new privilege needs
        /// one new entry whose Privilege value is not used by any existing entry, or construction
        /// fails.
        /// </summary>
        private static readonly PrivilegeDescription[] descriptions = new[]
        {
            #region User Administration

            new PrivilegeDescription(Privilege.UserManageAdministratingPrivileges, "Администрирование пользователей, назначение ролей и привилегий", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.UserManageLoggingView, "Возможность просмотра журнала работы и отчетов на его основе", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.UserManageLoggingClean, "Возможность полной или частичной очистки журнала работы", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Basic Cards

            new PrivilegeDescription(Privilege.BCardsClassListView, "Получение списка классов, класс-комплектов и филиалов ОУ", PrivilegeLevel.VisualizePrivilege),

            #region Class Card

            new PrivilegeDescription(Privilege.BCardsStudentListView, "Получение списка учеников в определенном классе", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentPropertyView, "Просмотр закладки свойства класса", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentPropertyEdit, "Редактирование закладки свойства класса", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentMarkView, "Открыть оценки по занятию для просмотра", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentMarkEdit, "Открыть оценки для редактирования (типы оценок в том числе)", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentGroupView, "Просмотр групп в классе", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentGroupEdit, "Редактирование, добавление и удаление групп в классе", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentStudyView, "Просмотр закладки обучение в классе", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentStudyEdit, "Редактирование закладки обучение в классе", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentAsHeroomTeacherView, "Просмотр любых данных группы К для классов, где пользователь является классным руководителем", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardsStudentAsHeroomTeacherEdit, "Редактирование любых данных группы К для классов, где пользователь является классным руководителем кроме оценок", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardStudentMarkeditAsHeroomTeacherEdit, " Редактирование оценок в своем классе ", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Study Plan Card

            new PrivilegeDescription(Privilege.StudyPlanList, " Получение списка учебных планов ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanAddDelete, " Добавление и удаление учебных планов ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanSubjectHoursList, " Получение списка нагрузки в выбранном учебном плане ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanSubjectHoursEdit, " Редактирование нагрузки ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanLessonList, " Получение списка занятий в УП ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanLessonAddDelete, " Добавление и удаление списка занятий в УП ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanLessonEdit, " Редактирование занятий в УП ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanLessonEditAddGroup, " Добавление групп в классе при редактировании занятий в УП ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanUserLessonView, " Возможность просмотра занятий и оценок закрепленных за пользователем ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.StudyPlanUserLessonEdit, " Возможность редактирования закрепленные за пользователем занятий и оценок", PrivilegeLevel.CreateUpdatePrivilege),
           
            #endregion

            #region Orders

            new PrivilegeDescription(Privilege.BCardOrdersListView, "Получение списка приказов по школе", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.BCardOrdersCancelStudentOrder, "Возможность отменять приказы по ученикам(01-04)", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardOrdersCancelWorkerOrder, "Возможность отменять приказы по сотрудникам(03-01, 03-02)", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardOrdersOtherOrderTypesCancel , "Возможность отменять произвольные приказы не входящие в номенклатуру (03-01, 03-02, 01-04)", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.BCardOrdersOrderView, "Просмотр любого приказа из списка приказов", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Order Card

            new PrivilegeDescription(Privilege.VCardOrderStudentStayEdit, "Редактирование приказа о прибытии в ОУ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.VCardOrderStudentGoEdit, "Редактирование приказа о выбытии из ОУ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.VCardOrderOtherOrderTypesEdit, "Редактирование произвольного приказа", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Student Orders

            new PrivilegeDescription(Privilege.StudentOrderEditOrder0101, "Издание приказа о прибытии учащегося в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0102, "Издание приказа о зачислении учащихся в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0103, "Издание приказа о зачислении учащихся в класс ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0104, "Издание приказа о выбытии учащегося из ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0107, "Издание приказа о переводе учащихся в параллельный класс ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0108, "Издание приказа о переводе учащихся в следующий класс ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0109, "Издание приказа об условном переводе учащегося в следующий класс ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0110, "Издание приказа об отмене условного перевода ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0111, "Издание приказа о переводе учащихся в следующий класс по системе экстернат ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0112, "Издание приказа о допуске учащихся к экзаменам за курс основной школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0113, "Издание приказа о допуске учащихся к экзаменам за курс полной средней школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0114, "Издание приказа о допуске к экзаменам обучающихся по системе экстернат за курс основной школы", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0115, "Издание приказа о допуске к экзаменам обучающихся по системе экстернат за курс полной средней школы", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0116, "Издание приказа о выпуске учащихся из основной школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0117, "Издание приказа о выпуске из полной средней школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0118, "Издание приказа о выпуске учащихся из полной средней школы по системе экстернат ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0119, "Издание приказа о выпуске учащихся из полной средней школы по системе экстернат ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0120, "Издание приказа о выпуске со справкой за курс основной школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0121, "Издание приказа о выпуске со справкой за курс полной средней школы ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0122, "Издание приказа об организации обучения по системе экстернат ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0123, "Издание приказа о переводе на индивидуальное обучение ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0124, "Издание приказа о переводе на семейное обучение ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0125, "Издание приказа о переводе на классное обучение ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0126, "Издание приказа о поощрении учащегося ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0127, "Издание приказа о смене фамилии ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditOrder0128, "Издание приказа о выпуске учащихся из основной школы по системе экстернат ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentOrderEditCustomUserOrder, "Издание произвольного приказа по ученикам", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Worker Orders

            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_01, "Издание приказа о приеме работника на работу", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_02, "Приказ о прекращении действия трудового контракта", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_03, "Приказ о переводе работника на другую работу", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_04, "Приказ о предоставлении отпуска работнику", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_05, "Приказ о поощрении работников", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_06, "Приказ о направлении работника в командировку", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditOrder03_07, "Приказ об итогах аттестации педагогических работников", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.WorkerOrderEditCustomUserOrder, "Издание произвольного приказа по работникам", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Common Orders

            new PrivilegeDescription(Privilege.CommonOrderEditCustomUserOrder, "Издание произвольного приказа", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommonOrderSetDeprecated, "Аннулирование отмененного приказа", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Personal Card

            #region Student Card

            new PrivilegeDescription(Privilege.PCardsStudentCommonDataView, "Просмотр личных данных ученика ('Общие сведения', 'Документы', 'Адреса', 'Семья', 'Контакты', а так же отчет 'Личная карта')", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentCommonDataEdit, "Редактирование личных данных ученика ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentCommonDataAsHeroomTeacherView, "Просмотр личных данных учеников в классе, где пользователь - классный руководитель ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentCommonDataAsHeroomTeacherEdit, "Редактирование личных данных учеников в классе, где пользователь - классный руководитель ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentEducatedDataView, "Просмотр личных данных любого ученика 'Особенности развития', 'физические данные' ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentEducatedDataEdit, "Редактирование личных данных любого ученика 'Особенности развития', 'физические данные'", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentEducatedDataAsHeroomTeacherView, "Просмотр личных данных ученика 'Особенности развития', 'физические данные' для классного руководителя ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentEducatedDataAsHeroomTeacherEdit, "Редактирование личных данных ученика 'Особенности развития', 'физические данные' для классного руководителя", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentStudyDataView, "Просмотр вкладок 'Занятия', 'Приказы', 'Группы', 'История классов' ученика ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentStudyDataEdit, "Редактирование вкладок 'Занятия', 'Приказы', 'Группы', 'История классов' ученика ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentStudyDataAsHeroomTeacherView, "Просмотр вкладок 'Занятия', 'Приказы', 'Группы', 'История классов' ученика для классного руководителя", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentStudyDataAsHeroomTeacherEdit, "Редактирование вкладок 'Занятия', 'Приказы', 'Группы', 'История классов' ученика для классного руководителя", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentAnotherDataView, "Просмотр всех остальных вкладок кроме перечисленных в разделе КУ ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentAnotherDataEdit, "Редактирование всех остальных вкладок кроме перечисленных в разделе КУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentAnotherDataAsHeroomTeacherView, "Просмотр всех остальных вкладок кроме перечисленных в разделе КУ для классного руководителя", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsStudentAnotherDataAsHeroomTeacherEdit, "Редактирование всех остальных вкладок кроме перечисленных в разделе КУ для классного руководителя", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Worker Card

            new PrivilegeDescription(Privilege.PCardsWorkerCommonDataView, "Просмотр личных данных Сотрудника ('Общие сведения', 'Документы', 'Адреса', 'Состав семьи', 'Контакты', а так же отчет 'Форма-Т2')", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerCommonDataEdit, "Редактирование личных данных сотрудника ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorker0CommonDataEdit, "Редактирование своих личных данных ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerEducatedDataView, "Просмотр данных сотрудника 'Аттестации', 'Воинский учет', 'Иностранные языки', 'Образование', 'Обучение без отрыва от производства',  'Повышения квалификации', 'Послевузовское образование', 'Профессиональные переподготовки', включено все,  что связано с подготовкой и обучение сотрудника", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerEducatedDataEdit, "Редактирование данных из списка ViewWorkerEducation", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorker0EducatedDataEdit, "Редактирование своих данных из списка ViewWorkerEducation", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerStudyDataView, "Просмотр вкладок 'Занятия', 'Отпуска', 'Преподавание', 'Приказы', 'Профессии', 'Стаж'", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerStudyDataEdit, "Редактирование данных из списка ViewWorkerJobData", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorker0StudyDataEdit, "Редактирование своих данных из списка ViewWorkerJobData", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerAnotherDataView, "Просмотр всех остальных вкладок кроме уже перечисленных в разделе КС ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorkerAnotherDataEdit, "Редактирование всех остальных вкладок кроме уже перечисленных в разделе КС ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PCardsWorker0AnotherDataEdit, "Редактирование своих данных из списка ViewWorkerOtherData", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #endregion

            #endregion

            #region Person List

            new PrivilegeDescription(Privilege.PersonsListWorkerView, "Получение списка сотрудников ", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Class List

            new PrivilegeDescription(Privilege.ClassListView, "Получение списка параллелей и ученики в ОУ ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ClassListStudentView, "получение списка учеников в ОУ и в выбранной параллели ", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Passport

            new PrivilegeDescription(Privilege.PassportAdminSpecDataView, "Просмотр административных данных в паспорте ОУ (все кроме характеристик) ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PassportAdminSpecDataEdit, "Редактирование административных данных в паспорте ОУ (все кроме характеристик) ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.PassportCharacteristicsView, "Просмотр в паспорте характеристик ОУ ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.PassportCharacteristicsEdit, "Редактирование в паспорте характеристик ОУ ", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region School Unit Card

            new PrivilegeDescription(Privilege.CommandClassAdd, "Возможность добавлять классы в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandClassRemove, "Возможность удалять классы в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandConstructAdd, "Возможность добавлять класс-комплект в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandConstructRemove, "Возможность удалять класс-комплект в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandFilialAdd, "Возможность добавлять Филиал в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandFilialRemove, "Возможность удалять Филиал в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandSubjectAdd, "Возможность добавлять Предмет в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandSubjectRemove, "Возможность удалять Предмет в ОУ ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandStudentAdd, "Возможность добавлять ученика(новые карты) ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandStudentRemove, "Возможность удалять ученика(новые карты) ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandWorkerAdd, "Возможность добавлять сотрудника(новые карты) ", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.CommandWorkerRemove, "Возможность удалять сотрудника ", PrivilegeLevel.CreateUpdatePrivilege),

            #endregion

            #region Reports

            new PrivilegeDescription(Privilege.ReportCreateListOfEge, "Создавать списки участия в ЕГЭ ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportViewGlossaryOfStudents, "Просмотр Алфавитной книги ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportViewQualityChecking, "Возможность запускать и сопровождать систему проверки качества заполнения ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ExportStudentToExcel , "Экспорт списка учеников в формат EXCEL", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ExportWorkersToExcel , "Экспорт списка сотрудников в формат EXCEL", PrivilegeLevel.VisualizePrivilege),


            #endregion

            #region  Report Category

            new PrivilegeDescription(Privilege.ReportCategoryResponsesEditView , "Создание отчетов из группы гос. статотчетности", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportCategoryStudentDataView , "Создание отчетов содержащих персональные данные учеников ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportCategoryWorkerDataView , "Создание отчетов содержащих персональные данные сотрудников ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportCategoryOtherReportView , "Создание прочих отчетов не входящих в предыдущее ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportCategorySearchStudentView , "Доступ к меню 'Поиск ученика' ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.ReportCategorySearchWorkerView , "Доступ к меню 'Поиск сотрудника' ", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Undone

            new PrivilegeDescription(Privilege.UndoneMigrationAccept , "Возможность принимать/создавать миграции ", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription(Privilege.UndoneQueryConstructor , "Работа с конструктором запросов", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region Test

            new PrivilegeDescription((Privilege)(-2), "1", PrivilegeLevel.PrivilegeTest),
            new PrivilegeDescription((Privilege)(-3), "2", PrivilegeLevel.PrivilegeTest),

            #endregion

            new PrivilegeDescription(Privilege.SysAdministrate, "привилегия, которой ни у кого не должно быть", PrivilegeLevel.NoPrivilege),

            #region  РОО

            new PrivilegeDescription((Privilege)100001, "Паспорт МУО просмотр", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription((Privilege)100002, "Паспорт МУО редактирование", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription((Privilege)100003, "Смена статуса ОУ", PrivilegeLevel.SetCustomPrivilege),
            new PrivilegeDescription((Privilege)100004, "Редактирование харакстеристик МУО", PrivilegeLevel.SetCustomPrivilege),
            new PrivilegeDescription((Privilege)100005, "Создание ОУО", PrivilegeLevel.SetCustomPrivilege),

            #endregion


            #region  Тестирование

            new PrivilegeDescription((Privilege)55, "создание тестирований и редактирование", PrivilegeLevel.VisualizePrivilege),
            new PrivilegeDescription((Privilege)56, "редактирование списка учеников в тестировании", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription((Privilege)57, "редактирование оценок за тестирование", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription((Privilege)58, "импорт оценок тестирования", PrivilegeLevel.VisualizePrivilege),

            #endregion

            #region добавление в старый ГМ

            new PrivilegeDescription((Privilege)40809, "Издание приказа о приеме директора", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription((Privilege)40810, "Издание приказа об увольнении директора", PrivilegeLevel.CreateUpdatePrivilege),
            new PrivilegeDescription(Privilege.StudentGetStudentExportXML, "Запрос xml карты студента", PrivilegeLevel.VisualizePrivilege),

            #endregion

            new PrivilegeDescription(Privilege.PrivSysAdmin, "SysAdmin", PrivilegeLevel.SysAdmin),
        };

    }
}
