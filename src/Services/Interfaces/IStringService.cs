/*
 * Declares converting objects to text, including person and organization address forms.
 */
using System;

namespace DB.Services.Interfaces
{
	public interface IStringService
	{
		bool CanToString(Type type);
		string ToString(Object obj);
		string ToPersonAddressString(Object address);
		string ToOrgAddressString(Object address);
	}
}
