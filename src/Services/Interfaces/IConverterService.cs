/*
 * Declares conversions between database objects and DTO contracts. Most members map one entity to
 * its DTO, some also take a date that the result can depend on, and one member copies DTO values
 * back onto an entity.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Orders;
using Contracts.DTO.Reports2009.Rik83;
using Contracts.DTO.StudentCard;
using Contracts.DTO.StudersPad;
using Contracts.DTO.StudyPlan;
using Contracts.DTO.Test;
using Contracts.DTO.WorkerCard;
using Contracts.DTO.Reports;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Services.Interfaces
{
	public interface IConverterService
	{
		/// <summary>
		/// Takes the order date along with the student, so the DTO can depend on that date and not
		/// only on the entity.
		/// </summary>
		DtoOrderStudent ToDtoOrderStudent(Student student, DateTime orderDate);
		DtoOu ToDto(Ou ou);
		DtoRik83DataHelper ToDto(Rik83DataHelper dataHelper, DateTime date);
		DtoStavka ToDto(Stavka stavka);
		DtoJob ToDto(Job job);
		DtoCouncilDecision ToDto(TeacherCouncilDecision decision);
		DtoStudentGroupWithStudents ToDtoStudentGroupWithStudents(StudentGroup group);
		/// <summary>
		/// Returns a list rather than a single DTO, built from the group for the given time.
		/// </summary>
		IList<DtoStudentInLesson> ToDtoStudentInLesson(StudentGroup group, DateTime now);
		/// <summary>
		/// Student and worker documents both map to the same DtoDocument type.
		/// </summary>
		DtoDocument ToDtoDocument(StudentDocument studentDocument);
		DtoDocument ToDtoDocument(WorkerDocument workerDocument);
		DtoStudyPlan ToDtoStudyPlan(StudyPlan plan);
		DtoNewSchoolClass ToDtoNewSchoolClass(SchoolClass schoolClass);
		DtoStudentBaseGridItem ToDtoStudentBaseGridItem(StudentInClass sic, bool isGraduate);
		DtoMigrationMessage ToDtoMigrationMessage(MigrationMessage message);
		DtoMigrationMessageLight ToDtoMigrationMessageLight(MigrationMessage message);
		DtoEgeSubject ToDto(EgeSubject egeSubject);
		DtoTest ToDto(Test test);
		/// <summary>
		/// This is the only member that writes in the other direction: it updates an existing Test
		/// from the DTO and returns nothing.
		/// </summary>
		void UpdateFromDto(Test test, DtoTest dtoTest);
		DtoOrderInfo ToDtoOrderInfo(OrderInfo orderInfo);
		DtoSigner ToDtoSigner(Stavka stavka);
		DtoLesson ToDtoLesson(Lesson lesson);
		DtoStudyPlanForClassPad ToDtoStudyPlanForClassPad(StudyPlanForClass studyPlanForClass);
		DtoOuDocument ToDto(FilialInfo filialInfo);
		DtoReport ToDtoReport(CalculatedReport calculatedReport);
		DtoMuo ToDto(MuoPassport muoPassport);
	}
}
