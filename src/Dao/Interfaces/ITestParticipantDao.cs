using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Test;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for test participants; a participant is keyed by test, test subject and
	/// student-in-class, or by test, subject and document series and number.
	/// </summary>
	public interface ITestParticipantDao : IBaseDao<TestParticipant>
	{
		IList<DtoTestParticipant> GetTestParticipants(long testId, long subjectId);

		/// <summary>
		/// Получить участников тестирования по спискам указанного типа
		/// </summary>
		/// <param name="type"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		IList<DtoTestParticipant> GetParticipants(TestParticipantsType type, DateTime date);

		/// <summary>
		/// Enrolls a student-in-class in a test as a whole, separately from enrollment in a
		/// particular subject of that test.
		/// </summary>
		void AddToTest(long testId, long studentInClassId);

		/// <summary>
		/// Takes only the test id, so it acts on every participant of that test rather than on one
		/// student.
		/// </summary>
		void RemoveFromTest(long testId);

		/// <summary>
		/// Enrolls a student in one subject of a test; the three ids together identify a single
		/// participant.
		/// </summary>
		void AddToTestSubject(long testId, long subjectId, long studentInClassId);

		/// <summary>
		/// Removes one student from one subject of a test.
		/// </summary>
		void RemoveFromTestSubject(long testId, long subjectId, long studentInClassId);

		/// <summary>
		/// Overload without a student id: acts on all participants of that test subject.
		/// </summary>
		void RemoveFromTestSubject(long testId, long subjectId);

		/// <summary>
		/// Список оценок участиков по тесту
		/// </summary>
		/// <param name="testId">id теста</param>
		/// <param name="subjectId">id предмета теста</param>
		/// <returns></returns>
		IList<DtoTestParticipantMark> GetTestMarks(long testId, long subjectId);

		/// <summary>
		/// Получить участника по id участника, id теста и id предмета
		/// </summary>
		/// <param name="testId">id теста</param>
		/// <param name="subjectId">id предмета теста</param>
		/// <param name="studentInClassId">id учащегося</param>
		/// <returns></returns>
		TestParticipant GetTestParticipant(long testId, long subjectId, long studentInClassId);

		/// <summary>
		/// Получить участника по id теста, id предмета, номеру и серии документа
		/// </summary>
		/// <param name="testId"></param>
		/// <param name="subjectId"></param>
		/// <param name="docSeria"></param>
		/// <param name="docNumber"></param>
		/// <returns></returns>
		TestParticipant GetTestParticipant(long testId, long subjectId, string docSeria, string docNumber);
	}
}
