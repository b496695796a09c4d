using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Orders;
using Contracts.DTO.WorkersPad;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for workers, including the dashboard counts and lists.
	/// </summary>
	public interface IWorkerDao : IBaseDao<Worker>
	{
		/// <summary>
		/// Получение списка планов работников по дате для информационной панели
		/// </summary>
		IList<DtoJobsTreeItem> GetJobsSummary(long ouId, DateTime now);

		/// <summary>
		/// Получение количества новых работников (без учета анулированных)
		/// </summary>
		int GetNewWorkersCount(long ouId);

		/// <summary>
		/// Получение количества старых работников (без учета анулированных)
		/// </summary>
		int GetOldWorkersCount(long ouId, DateTime now);

		/// <summary>
		/// Получение максимального числового префикса КИАСУО-кода работника (без учета префикса ОУ)
		/// среди КИАСУО-кодов работников организации по заданному префиксу ОУ
		/// </summary>
		long GetLastKiasuoCodeNumber(string ouCode);

		/// <summary>
		/// Получение списка работников для грида на информационной панели
		/// </summary>
		IList<DtoWorkerGridItem> GetWorkersByJob(long ouId, long jobId, JobType jobType, DateTime now);

		/// <summary>
		/// Получение списка старых работников(сотрудников отработавших год и больше)
		/// </summary>
		IList<DtoWorkerGridItem> GetOldWorkers(long ouId, DateTime now);

		/// <summary>
		/// Полечение списка новых работников (сотрудников отработавших меньше года)
		/// </summary>
		IList<DtoWorkerGridItem> GetNewWorkers(long ouId);

		/// <summary>
		/// Получение списка всех работников
		/// </summary>
		IList<DtoWorker> GetCurrentDtoWorkers(long ouId, DateTime now);

		/// <summary>
		/// Same selection as GetCurrentDtoWorkers, but returns entities instead of DTOs.
		/// </summary>
		IList<Worker> GetCurrentWorkers(long ouId, DateTime now);

		/// <summary>
		/// Получение списка всех учителей с учетом должностей совместителей
		/// </summary>
		IList<DtoWorker> GetTeachers(long ouId, DateTime now, long subjectId);

		/// <summary>
		/// Получение списка всех учителей с учетом должностей совместителей
		/// </summary>
		IList<DtoWorker> GetTeachers(long ouId, DateTime now);

		/// <summary>
		/// Получение списка работников которые могут быть подписантами приказ на основании расписания звонков
		/// </summary>
		IList<DtoSigner> GetSigners(long ouId, DateTime now);

		/// <summary>
		/// Checks whether the worker has leave that overlaps the given date range, whatever its
		/// type.
		/// </summary>
		bool HasVacation(long workerId, DateTime vacationBeginDate, DateTime vacationEndDate);

		/// <summary>
		/// Same check, limited to one type of leave.
		/// </summary>
		bool HasVacation(long workerId, DateTime vacationBeginDate, DateTime vacationEndDate, VacationType vacationType);

		/// <summary>
		/// Ф.И.О. и примерные даты рождения работников для автозаполнения
		/// </summary>
		IList<Worker> FindWorkers(string family, string name, string patronymic, DateTime? date, long ouId);

		/// <summary>
		/// Количество работников на должностях учителя на указанную дату
		/// </summary>
		int GetCountTeachers(long ouId, DateTime date);

		/// <summary>
		///  Получить Id учителей класса(каждый день недели может быть свой преподаватель)
		/// </summary>
		IList<long> GetTeacherIds(long schoolClassId, DateTime date, long ouId);

		/// <summary>
		/// Checks whether the teacher has classes on the day of the given date.
		/// </summary>
		bool HasAnyDayClasses(long teacherId, DateTime date);
	}
}
