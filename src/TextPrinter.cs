/*
 * Records positioned text runs and line cells during a job and writes them out in endJob. startJob
 * must come first, since it sets the job, the cursor and the buffers every later call uses. endJob
 * merges line cells into runs and emits each row from 0 to the last used one through the
 * overridable printRun. It then adds a form feed and sends the bytes to the port.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using J4L.TextPrinter.Ports;

namespace J4L.TextPrinter {
	/// <summary>
	/// The PLAIN printer: lays text and lines out on a page and prints it, row by row,
	/// with no control codes. Printers with control codes derive from it.
	/// </summary>
	public class TextPrinter {
		public bool debug;
		public bool calculatePitchAndHMI;
		protected JobProperties job;
		protected MemoryStream output;
		protected SortedList fonts = new SortedList();
		private static Encoding encoding = Encoding.GetEncoding(437);
		private WindowsPrinter port;
		private List<Run> runs;
		/// <summary>
		/// Line cells keyed by row and column, each holding the OR of the directions marked there.
		/// </summary>
		private SortedDictionary<long, int> lineCells;
		/// <summary>
		/// row and col are the cursor for printString without a position; outCol is how many
		/// columns have already been written on the current output row.
		/// </summary>
		private int row, col, outCol;

		private class Run {
			public int row, col;
			public string text;
			public TextProperties p;

			public Run(int row, int col, string text, TextProperties p) {
				this.row = row;
				this.col = col;
				this.text = text;
				this.p = p;
			}
		}

		public JobProperties getDefaultJobProperties() {
			return new JobProperties();
		}

		public TextProperties getDefaultTextProperties() {
			TextProperties p = new TextProperties();
			p.pitch = job.pitch;
			p.proportional = job.proportional;
			return p;
		}

		public IDictionaryEnumerator getSupportedFonts() {
			return fonts.GetEnumerator();
		}

		public virtual void startJob(WindowsPrinter port, JobProperties job) {
			this.port = port;
			this.job = job;
			runs = new List<Run>();
			lineCells = new SortedDictionary<long, int>();
			output = new MemoryStream();
			row = job.topMargin;
			col = 0;
			if (calculatePitchAndHMI) {
				job.pitch = 15;
				// The last pitch that fits wins, so the widest is taken. On A4, 80 columns at 10
				// need 80 * 36 = 2880 <= 2976, giving 10; 100 columns fit neither 12 nor 10 and
				// stay at 15.
				foreach (int pitch in new int[] {12, 10}) {
					if (job.cols * (360 / pitch) <= job.paperSize.width) job.pitch = pitch;
				}
			}
		}

		/// <summary>The width of a column in 1/360 inch.</summary>
		protected int columnWidth() {
			return calculatePitchAndHMI ? job.paperSize.width / job.cols : 360 / job.pitch;
		}

		public void printString(string text) {
			printString(text, getDefaultTextProperties());
		}

		public void printString(string text, TextProperties p) {
			printString(text, row, col, p);
			col += text.Length;
		}

		public void printString(string text, int row, int col, TextProperties p) {
			// Stores a copy, so later changes to p do not alter the run; the cursor is not moved.
			runs.Add(new Run(row, col, text, p.copy()));
		}

		public void newLine() {
			row++;
			col = 0;
		}

		public void printHorizontalLine(int row, int col1, int col2) {
			for (int c = col1; c <= col2; c++) markLine(row, c, 1);
		}

		public void printVerticalLine(int col, int row1, int row2) {
			for (int r = row1; r <= row2; r++) markLine(r, col, 2);
		}

		public void printRectangle(int col1, int row1, int col2, int row2) {
			printHorizontalLine(row1, col1, col2);
			printHorizontalLine(row2, col1, col2);
			printVerticalLine(col1, row1, row2);
			printVerticalLine(col2, row1, row2);
		}

		// 1 for a horizontal line, 2 for a vertical one, 3 where they meet
		private void markLine(int row, int col, int direction) {
			// The row goes in the high bits and the column in the low 16, so sorted keys run row
			// by row, left to right.
			long key = ((long) row << 16) | (long) col;
			int old;
			lineCells.TryGetValue(key, out old);
			lineCells[key] = old | direction;
		}

		public void endJob() {
			Run line = null;
			foreach (KeyValuePair<long, int> cell in lineCells) {
				int r = (int) (cell.Key >> 16), c = (int) (cell.Key & 0xFFFF);
				// A value of 1 gives -, 2 gives |, and 3 gives +.
				string mark = "-|+".Substring(cell.Value - 1, 1);
				// A cell right after the previous one in the same row extends that run, so a whole
				// line prints as one run.
				if (line != null && line.row == r && line.col + line.text.Length == c) {
					line.text += mark;
					continue;
				}
				runs.Add(line = new Run(r, c, mark, getDefaultTextProperties()));
			}
			int lastRow = runs.Count == 0 ? -1 : runs.Max(run => run.row);
			// Empty rows still get a CRLF, so a top margin shows as blank rows.
			for (int r = 0; r <= lastRow; r++) {
				outCol = 0;
				foreach (Run run in runs.Where(run => run.row == r).OrderBy(run => run.col)) printRun(run.col, run.text, run.p);
				write("\r\n");
			}
			write("\f");
			byte[] data = output.ToArray();
			if (debug) {
				StringBuilder s = new StringBuilder();
				for (int i = 0; i < data.Length; i++) {
					s.Append(data[i] < 32 ? "<" + data[i] + ">" : encoding.GetString(data, i, 1));
					if (data[i] == 10) s.AppendLine();
				}
				Console.Write(s);
			}
			port.print(data);
		}

		/// <summary>Prints a run of text that has the same properties, starting at column col of the current row.</summary>
		protected virtual void printRun(int col, string text, TextProperties p) {
			// Pads with spaces up to col. A run starting before outCol gets no padding and follows
			// what is already written: with outCol 10, a 3-char run at col 5 ends at 13.
			write(new string(' ', Math.Max(0, col - outCol)) + text);
			outCol = Math.Max(col, outCol) + text.Length;
		}

		protected void write(string text) {
			byte[] bytes = encoding.GetBytes(text);
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
