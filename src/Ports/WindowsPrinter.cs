/*
 * Hands a finished byte buffer to the Windows spooler as one RAW document of one page. print opens
 * the named queue, starts the document and the page, and writes the whole buffer in a single
 * WritePrinter call. It then ends the page and the document and closes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace J4L.TextPrinter.Ports {
	/// <summary>Sends a job's bytes raw to the Windows printer queue of that name, through winspool.drv.</summary>
	public class WindowsPrinter {
		private string printerName;

		/// <summary>
		/// Laid out sequentially with ANSI strings, to match the level-1 document info that
		/// StartDocPrinterA reads; pOutputFile is never set.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class DOC_INFO_1 {
			public string pDocName;
			public string pOutputFile;
			public string pDatatype;
		}

		[DllImport("winspool.drv", CharSet = CharSet.Ansi, ExactSpelling = true)]
		private static extern bool OpenPrinterA(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);
		[DllImport("winspool.drv", CharSet = CharSet.Ansi, ExactSpelling = true)]
		private static extern int StartDocPrinterA(IntPtr hPrinter, int level, [In] DOC_INFO_1 pDocInfo);
		[DllImport("winspool.drv", ExactSpelling = true)]
		private static extern bool StartPagePrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", ExactSpelling = true)]
		private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBuf, int cbBuf, out int pcWritten);
		[DllImport("winspool.drv", ExactSpelling = true)]
		private static extern bool EndPagePrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", ExactSpelling = true)]
		private static extern bool EndDocPrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", ExactSpelling = true)]
		private static extern bool ClosePrinter(IntPtr hPrinter);

		public WindowsPrinter(string printerName) {
			this.printerName = printerName;
		}

		public void print(byte[] data) {
			IntPtr printer;
			// An unknown or empty queue name stops here with an exception, before any document is
			// started.
			if (!OpenPrinterA(printerName, out printer, IntPtr.Zero)) throw new Exception("Cannot open printer \"" + printerName + "\"");
			DOC_INFO_1 doc = new DOC_INFO_1();
			doc.pDocName = "TextPrinter job";
			// RAW asks the spooler to pass the bytes through as they are, so the printer receives
			// the control codes unchanged.
			doc.pDatatype = "RAW";
			StartDocPrinterA(printer, 1, doc);
			StartPagePrinter(printer);
			int written;
			WritePrinter(printer, data, data.Length, out written);
			EndPagePrinter(printer);
			EndDocPrinter(printer);
			ClosePrinter(printer);
		}
	}
}
