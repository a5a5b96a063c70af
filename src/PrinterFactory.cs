using System;

namespace J4L.TextPrinter {
	/// <summary>Gives the printers of the supported types.</summary>
	public static class PrinterFactory {
		public static string[] getSupportedPrinters() {
			return new string[] {"PLAIN"};
		}

		public static TextPrinter getPrinter(string name) {
			if (name == "PLAIN") return new TextPrinter();
			throw new Exception("Unsupported printer type: " + (name ?? "null"));
		}
	}
}
