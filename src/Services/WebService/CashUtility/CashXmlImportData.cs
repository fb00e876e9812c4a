/*
 * Builds base64-encoded XML import payloads that have a CASH root element. For a relation, it
 * places its fields as coded child elements inside one R101 record, upper-casing most of them and
 * passing each through SetMaxLenght with a per-field limit. For a booking, the element tree comes
 * from CashSharedUtility. Both methods prepend an XML declaration and then apply ToBase64.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.Shared.Cash;
using static CalvaDor.AccountancyBookingLibrary.Utilities.Extensions;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.CashUtility
{
	///<summary>
	/// Utility met methoden voor het importeren van XML bestanden.
	///</summary>
	internal static class CashXmlImportData
	{
		#region [ Public methods ]

		/// <summary>
		/// Any property that has ToUpper called on it must be non-null, or a NullReferenceException
		/// is thrown.
		/// </summary>
		public static string CreateImportDataRelation(Relation relation)
		{
			XElement cashElement = new XElement("CASH");

			XElement r101Element = new XElement("R101");
			List<XElement> r101Sub = new List<XElement>();
			// Bic is the only field with no length limit applied.
			XElement F0350Element = new XElement("F0350", relation.Bic.ToUpper());
			// The zip code and city are joined with a space before the limit of 35. For example,
			// "1234ab" and "Utrecht" become "1234AB UTRECHT".
			XElement F0107Element = new XElement("F0107", (relation.ZipCode.ToUpper() + " " + relation.City.ToUpper()).SetMaxLenght(35));
			XElement F0101Element = new XElement("F0101", relation.Code.ToUpper().SetMaxLenght(6));
			XElement F0130Element = new XElement("F0130", relation.Country.ToUpper().SetMaxLenght(2));
			XElement F0120Element = new XElement("F0120", relation.Email.SetMaxLenght(72));
			XElement F0106Element = new XElement("F0106", relation.Fax.ToUpper().SetMaxLenght(35));
			XElement F0105Element = new XElement("F0105", (relation.Street + " " + relation.HouseNumber).SetMaxLenght(35));
			XElement F0110Element = new XElement("F0110", relation.Iban.ToUpper().SetMaxLenght(34));
			XElement F1479Element = new XElement("F1479", relation.Kvk.ToUpper().SetMaxLenght(12));
			XElement F1197Element = new XElement("F1197", relation.Mobile.SetMaxLenght(10));
			XElement F0103Element = new XElement("F0103", relation.Name.SetMaxLenght(35));
			XElement F0108Element = new XElement("F0108", relation.Telephone.ToUpper().SetMaxLenght(35));
			XElement F0671Element = new XElement("F0671", relation.WebsiteUrl.SetMaxLenght(35));
			// The output XML keeps the order in which the children are added here, which is not
			// sorted by code.
			r101Sub.Add(F0350Element);
			r101Sub.Add(F0107Element);
			r101Sub.Add(F0101Element);
			r101Sub.Add(F0130Element);
			r101Sub.Add(F0120Element);
			r101Sub.Add(F0106Element);
			r101Sub.Add(F0105Element);
			r101Sub.Add(F0110Element);
			r101Sub.Add(F1479Element);
			r101Sub.Add(F1197Element);
			r101Sub.Add(F0103Element);
			r101Sub.Add(F0108Element);
			r101Sub.Add(F0671Element);
			r101Element.Add(r101Sub);

			cashElement.Add(r101Element);

			// XElement.ToString emits no declaration, so one is added by hand before encoding.
			return ("<?xml version=\"1.0\"?>" + cashElement.ToString()).ToBase64();
		}

		public static string CreateImportDataBooking(Booking booking, BookingType bookingType)
		{
			XElement cashElement = CashSharedUtility.CreateImportDataBookingXML(booking, bookingType);

			return ("<?xml version=\"1.0\"?>" + cashElement.ToString()).ToBase64();
		}

		#endregion
	}
}
