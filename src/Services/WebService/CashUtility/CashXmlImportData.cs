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

		public static string CreateImportDataRelation(Relation relation)
		{
			XElement cashElement = new XElement("CASH");

			XElement r101Element = new XElement("R101");
			List<XElement> r101Sub = new List<XElement>();
			XElement R0350Element = new XElement("F0350", relation.Bic.ToUpper());
			XElement R0107Element = new XElement("F0107", (relation.ZipCode.ToUpper() + " " + relation.City.ToUpper()).SetMaxLenght(35));
			XElement R0101Element = new XElement("F0101", relation.Code.ToUpper().SetMaxLenght(6));
			XElement R0130Element = new XElement("F0130", relation.Country.ToUpper().SetMaxLenght(2));
			XElement R0120Element = new XElement("F0120", relation.Email.SetMaxLenght(72));
			XElement R0106Element = new XElement("F0106", relation.Fax.ToUpper().SetMaxLenght(35));
			XElement R0105Element = new XElement("F0105", (relation.Street + " " + relation.HouseNumber).SetMaxLenght(35));
			XElement R0110Element = new XElement("F0110", relation.Iban.ToUpper().SetMaxLenght(34));
			XElement R1479Element = new XElement("F1479", relation.Kvk.ToUpper().SetMaxLenght(12));
			XElement R1197Element = new XElement("F1197", relation.Mobile.SetMaxLenght(10));
			XElement R0103Element = new XElement("F0103", relation.Name.SetMaxLenght(35));
			XElement R0108Element = new XElement("F0108", relation.Telephone.ToUpper().SetMaxLenght(35));
			XElement R0671Element = new XElement("F0671", relation.WebsiteUrl.SetMaxLenght(35));
			r101Sub.Add(R0350Element);
			r101Sub.Add(R0107Element);
			r101Sub.Add(R0101Element);
			r101Sub.Add(R0130Element);
			r101Sub.Add(R0120Element);
			r101Sub.Add(R0106Element);
			r101Sub.Add(R0105Element);
			r101Sub.Add(R0110Element);
			r101Sub.Add(R1479Element);
			r101Sub.Add(R1197Element);
			r101Sub.Add(R0103Element);
			r101Sub.Add(R0108Element);
			r101Sub.Add(R0671Element);
			r101Element.Add(r101Sub);

			cashElement.Add(r101Element);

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
