/*
 * Postal address entity made of free-text parts, from postal index to additional notes, that
 * converts to and from DtoAddress. The DTO is built without the Id, and UpdateFromDto runs no Id
 * check before overwriting.
 */
using Contracts.Attributes;
using Contracts.DTO;

namespace DB.Objects
{
	[RussianNames("Адрес", "Адрес")]
	public class Address : VersionedStuderObject
	{
		[RussianNames("Дополнительно")]
		public virtual string AdditionalInfo { get; set; }

		[RussianNames("Номер дома")]
		public virtual string House { get; set; }

		[RussianNames("Квартира")]
		public virtual string Flat { get; set; }
		
		[RussianNames("Корпус")]
		public virtual string Building { get; set; }
		
		[RussianNames("Улица")]
		public virtual string Street { get; set; }
		
		[RussianNames("Тип улицы")]
		public virtual string StreetType { get; set; }
		
		[RussianNames("Регион")]
		public virtual string Region { get; set; }
		
		[RussianNames("Населенный пункт")]
		public virtual string Settlement { get; set; }
		
		[RussianNames("Тип населенного пункта")]
		public virtual string SettlementType { get; set; }
		
		[RussianNames("Район")]
		public virtual string District { get; set; }
		
		[RussianNames("Почтовый индекс")]
		public virtual string PostIndex { get; set; }

		public virtual DtoAddress ToDtoAddress()
		{
			// Arguments run from the widest unit to the narrowest: index, region, district,
			// settlement type and name, street type and name, house, building, flat, then
			// additional info. Swapping two of these strings would still compile.
			return new DtoAddress(PostIndex, Region, District, SettlementType, Settlement, StreetType, Street, House, Building, Flat, AdditionalInfo);
		}

		public virtual void UpdateFromDto(DtoAddress dto)
		{
			// All eleven parts are overwritten, so an empty or null value in the DTO clears the
			// stored one.
			PostIndex = dto.PostIndex;
			Region = dto.Region;
			District = dto.District;
			Settlement = dto.Settlement;
			SettlementType = dto.SettlementType;
			Street = dto.Street;
			StreetType = dto.StreetType;
			House = dto.House;
			Building = dto.Building;
			Flat = dto.Flat;
			AdditionalInfo = dto.AdditionalInfo;
		}
	}
}
