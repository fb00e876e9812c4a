/*
 * Stateless extension helpers for strings, nullable decimals, XML and the web request, each
 * working only on its argument.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace CalvaDor.AccountancyBookingLibrary.Utilities
{
    public static class Extensions
    {
        public static string SetMaxLenght(this string value, int maxLength)
        {
            // Null or short enough values come back unchanged, while longer ones are cut; for
            // example, "ABCDEF" with 4 gives "ABCD".
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            return value.Substring(0, maxLength);
        }

        public static string ConvertToDotNumber(this decimal? value)
        {
            // The invariant culture forces a dot separator and no digit grouping, so 1234.5 gives
            // "1234.50"; null stays null.
            return value?.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static string ToBase64(this string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        public static XElement ConvertToXelement(this string value, string name)
        {
            // Null or empty values give no element, and XElement constructors skip null content,
            // so such fields drop out of the parent.
            return string.IsNullOrEmpty(value) ? null : new XElement(name, value);
        }

        public static XmlDocument ToXmlDocument(this XDocument document)
        {
            var xmlDocument = new XmlDocument();
            using (var reader = document.CreateReader())
            {
                xmlDocument.Load(reader);
            }

            return xmlDocument;
        }

        public static string GetCallBackUrl(this HttpRequest request)
        {
            return request.Url.GetLeftPart(UriPartial.Path);
        }
    }
}
