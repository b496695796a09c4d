/*
 * Student achievement entity that stores the event date, subject, level, result and kind of event,
 * and converts to and from DtoAchievment. The entity's Id goes into the DTO. UpdateFromDto calls
 * CheckDtoId before copying the five values back, so a DTO that fails that check never reaches the
 * assignments.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	[RussianNames("Достижение", "Достижение ученика")]
	public class Achievement : VersionedStuderObject
	{
		private DateTime? actionDate;
		private string subject;
		private AchievementLevelType level;
		private AchievementResultType result;
		private ActionType action;

		[RussianNames("Дата достижения", "")]
		public virtual DateTime? ActionDate
		{
			get { return actionDate; }
			set { actionDate = value; }
		}

		[RussianNames("Предмет", "")]
		public virtual string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		[RussianNames("Уровень достижения", "")]
		public virtual AchievementLevelType Level
		{
			get { return level; }
			set { level = value; }
		}

		[RussianNames("Результат ученика", "")]
		public virtual AchievementResultType Result
		{
			get { return result; }
			set { result = value; }
		}

		[RussianNames("Вид мероприятия", "")]
		public virtual ActionType Action
		{
			get { return action; }
			set { action = value; }
		}

		public override string ToString()
		{
			// A null ActionDate formats as an empty string, so the text then ends with a comma and
			// a space.
			return string.Format("{0}, {1}, {2}", Action, Result, ActionDate);
		}

		public virtual DtoAchievment ToDtoAchievement()
		{
			return new DtoAchievment(Id, ActionDate, Subject, Level, Result, Action);
		}

		public virtual void UpdateFromDto(DtoAchievment dto)
		{
			CheckDtoId(dto);

			// Every value is replaced, so nulls in the DTO overwrite stored values.
			ActionDate = dto.ActionDate;
			Subject = dto.Subject;
			Level = dto.LevelType;
			Result = dto.ResultType;
			Action = dto.ActionType;
		}
	}
}
