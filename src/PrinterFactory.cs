/*
 * Maps type names to printers: EPSON-ESCP2 gives EscP2Printer, PLAIN gives the base TextPrinter,
 * and any other name, null included, throws.
 */
using System;

namespace J4L.TextPrinter {
	/// <summary>Gives the printers of the supported types.</summary>
	public static class PrinterFactory {
		public static string[] getSupportedPrinters() {
			return new string[] {"EPSON-ESCP2", "PLAIN"};
		}

		public static TextPrinter getPrinter(string name) {
			if (name == "EPSON-ESCP2") return new EscP2Printer();
			if (name == "PLAIN") return new TextPrinter();
			throw new Exception("Unsupported printer type: " + (name ?? "null"));
		}
	}
}
