// Stand-in for iikoFront's printing: a document of XML markup and a printer reference.
using System.Xml.Linq;

namespace Resto.Front.Api.Data.Print;

public class Document
{
	public XElement Markup { get; set; }
}

public interface IPrinterQueueRef
{
	string Name { get; }
}

public class PrinterQueueRef : IPrinterQueueRef
{
	public string Name { get; set; }
}
