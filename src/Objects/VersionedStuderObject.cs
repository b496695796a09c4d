/*
 * Adds a Version number to StuderObject to satisfy IHasVersion.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;

namespace DB.Objects
{
	[RussianNames("Базовый объект с версией", "Базовый объект для всех классов хранящихся в БД и имеющих версию")]
	public class VersionedStuderObject: StuderObject, IHasVersion
	{
		public virtual long Version { get; set; }
	}
}
