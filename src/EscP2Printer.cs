/*
 * Turns the laid-out page into ESC/P2 bytes. startJob resets the printer, selects letter quality
 * and sets the line spacing. endJob in TextPrinter then calls printRun for each run, which places
 * the run at an absolute position, sets its pitch, styles and typeface, writes the text and
 * switches those settings off again.
 */
using System.Linq;
using J4L.TextPrinter.Ports;

namespace J4L.TextPrinter {
	/// <summary>The EPSON ESC/P2 printer: the PLAIN page, each run placed and styled with ESC/P2 control codes.</summary>
	public class EscP2Printer : TextPrinter {
		// the codes that switch on and off bold, italic, underlined, doubleWide, doubleStrike, subscript, superscript, proportional
		private static string[] onCodes = {"E", "4", "-\u0001", "W\u0001", "G", "S\u0001", "S\u0000", "p\u0001"};
		private static string[] offCodes = {"F", "5", "-\u0000", "W\u0000", "H", "T", "T", "p\u0000"};

		public EscP2Printer() {
			fonts.Add(0, "Roman");
			fonts.Add(1, "Sans Serif");
			fonts.Add(2, "Courier");
		}

		public override void startJob(WindowsPrinter port, JobProperties job) {
			base.startJob(port, job);
			string[] spacing = job.interspacing.Split('/');
			esc("@");
			esc("x", 1);
			// Spacing is in 1/360 inch, so "1/6" gives 360 * 1 / 6 = 60.
			esc("+", 360 * int.Parse(spacing[0]) / int.Parse(spacing[1]));
		}

		protected override void printRun(int col, string text, TextProperties p) {
			if (job.autoChartSetSelection && text.Any(c => c > 127)) esc("t", 1);
			// ESC $ counts in 1/60 inch while the column width is in 1/360, hence the division by
			// 6. Column 20 at width 36 gives 120, which is sent low byte first, then high byte.
			int width = columnWidth(), position = col * width / 6;
			esc("$", position % 256, position / 256);
			esc(p.pitch == 12 ? "M" : p.pitch == 15 ? "g" : "P");
			if (calculatePitchAndHMI) esc("c", width % 256, width / 256);
			bool[] on = {p.bold, p.italic, p.underlined, p.doubleWide, p.doubleStrike, p.subscript, p.superscript, p.proportional};
			// This is -1 for a null or unknown name, so no ESC k is sent and the printer keeps its
			// typeface.
			int font = fonts.IndexOfValue(p.fontName);
			for (int i = 0; i < on.Length; i++) if (on[i]) esc(onCodes[i]);
			if (font >= 0) esc("k", (int) fonts.GetKey(font));
			write(text);
			for (int i = 0; i < on.Length; i++) if (on[i]) esc(offCodes[i]);
			if (font >= 0) esc("k", 0);
		}

		private void esc(string command, params int[] parameters) {
			output.WriteByte(27);
			foreach (char c in command) output.WriteByte((byte) c);
			foreach (int n in parameters) output.WriteByte((byte) n);
		}
	}
}
