using System.Xml.Linq;
using Resto.Front.Api.Data.Print;

namespace Plugin.App.Extensions;

public static class DocumentExtensions
{
	/// <summary>
	/// Appends one line holding the text to the document's markup.
	/// </summary>
	public static void AddRowLeftValue(this Document document, string text) => document.Markup.Add(new XElement("row", text));

	/// <summary>
	/// Appends a QR code holding the text to the document's markup.
	/// </summary>
	public static void AddQrCode(this Document document, string text) => document.Markup.Add(new XElement("qrcode", text));
}
