/*
 * Exercises the example window and the printers end to end. Each test picks a printer type and an
 * example in the form, clicks Print, and checks the rows of Desk.prn in a temporary spool folder,
 * or checks the console for errors. The last test calls the printers directly and checks rules
 * that hold for both types.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using J4L.TextPrinter;
using J4L.TextPrinter.Ports;
using Xunit;

// Drives the window as a user would and reads what the spooler stand-in wrote.
public class ExamplesFrmTests : IDisposable {
	const string E = "\u001b";
	static readonly string spool = Path.Combine(Path.GetTempPath(), "textprinter-tests");
	ExamplesFrm form = new ExamplesFrm();
	StringWriter console = new StringWriter();

	public ExamplesFrmTests() {
		// Each test starts from an empty spool folder, named through PRINTER_SPOOL, so a file left
		// by an earlier test cannot be read.
		if (Directory.Exists(spool)) Directory.Delete(spool, true);
		Directory.CreateDirectory(spool);
		Environment.SetEnvironmentVariable("PRINTER_SPOOL", spool);
		// Captures console output, so error messages and the debug dump can be asserted.
		Console.SetOut(console);
		form.Show();
	}

	public void Dispose() {
		form.Dispose();
	}

	Control control(string name) {
		return form.Controls[name];
	}

	// Prints an example on the printer "Desk" of that type; gives the .prn file's rows, a char a byte
	string[] print(string type, int example, string printerName = "Desk") {
		control("textBox1").Text = printerName;
		ComboBox types = (ComboBox) control("comboBox1");
		types.SelectedIndex = types.Items.IndexOf(type);
		// Text is set as well, so a name that is not in the list, such as NOSUCH, is still
		// entered.
		types.Text = type;
		((ComboBox) control("comboBox2")).SelectedIndex = example;
		((Button) control("btnPrint")).PerformClick();
		return read();
	}

	static string[] read() {
		string file = Path.Combine(spool, "Desk.prn");
		if (!File.Exists(file)) return null;
		// Each byte becomes the char of the same value, so control codes and code page 437 bytes
		// compare as written. The element after the final CRLF is the form feed.
		return new string(File.ReadAllBytes(file).Select(b => (char) b).ToArray()).Split(new string[] {"\r\n"}, StringSplitOptions.None);
	}

	static string row(params object[] parts) {
		// An int stands for that many spaces: row(8, "|") is eight spaces followed by |.
		return string.Concat(parts.Select(part => part is int ? new string(' ', (int) part) : part));
	}

	[Fact]
	public void startShowsPrinterTypesAndExamples() {
		ComboBox types = (ComboBox) control("comboBox1"), examples = (ComboBox) control("comboBox2");
		Assert.Equal("MyPrinterName", control("textBox1").Text);
		Assert.Equal(new[] {"EPSON-ESCP2", "PLAIN"}, types.Items.Cast<string>());
		Assert.Equal(0, types.SelectedIndex);
		Assert.Equal(8, examples.Items.Count);
		Assert.Equal(0, examples.SelectedIndex);
	}

	[Fact]
	public void quitClosesTheWindow() {
		((Button) control("btnQuit")).PerformClick();
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void purchaseOrderOnPlain() {
		string[] rows = print("PLAIN", 0);
		string border = row(8, "+", new string('-', 62), "+");
		Assert.Equal(row(9, "Purchase Order"), rows[3]);
		Assert.Equal(row(8, "|", 1, "Article", 3, "Description", 7, "Priority", 2, "Quantity", 2, "Price", 1, "Amount", 1, "|"), rows[12]);
		Assert.Equal(border, rows[11]);
		Assert.Equal(border, rows[13]);
		Assert.Equal(border, rows[31]);
		// The page ends after row 56, so element 57 is the form feed.
		Assert.Equal(row(65, "Page 1"), rows[56]);
		Assert.Equal("\f", rows[57]);
		Assert.Contains("Purchase Order<13><10>", console.ToString());
	}

	[Fact]
	public void linesOnPlain() {
		string[] rows = print("PLAIN", 4);
		string border = row(10, "+", new string('-', 24), "+", new string('-', 24), "+");
		string side = row(10, "|", 24, "|", 24, "|");
		Assert.Equal(border, rows[10]);
		Assert.Equal(side, rows[11]);
		Assert.Equal(border, rows[15]);
		Assert.Equal(side, rows[49]);
		Assert.Equal(border, rows[50]);
		// The 52 elements are rows 0 to 50 plus the form feed element.
		Assert.Equal(52, rows.Length);
	}

	[Fact]
	public void errorsWriteNoFileAndShowOnTheConsole() {
		// With no printer name, nothing reaches Desk.prn, so read returns null.
		Assert.Null(print("PLAIN", 0, ""));
		Assert.Contains("Cannot open printer", console.ToString());
		Assert.Null(print("NOSUCH", 0));
		Assert.Contains("Unsupported printer type", console.ToString());
		Assert.Empty(Directory.GetFiles(spool));
	}

	[Fact]
	public void pitchOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 1);
		// "$\0\0" places the run at column 0; M and P are the pitch 12 and pitch 10 commands.
		Assert.StartsWith(E + "$\0\0" + E + "MThis is a pitch", rows[3]);
		Assert.Equal(E + "$\0\0" + E + "M123456789012", rows[4]);
		Assert.Equal(E + "$\0\0" + E + "P123456789012", rows[6]);
	}

	[Fact]
	public void lineSpacingOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 2);
		Assert.Equal(E + "@" + E + "x\u0001" + E + "+-", rows[0]);
		Assert.EndsWith("Line 0", rows[4]);
		Assert.EndsWith("Line 7", rows[11]);
	}

	[Fact]
	public void characterSetOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 3);
		// A plain ASCII row gets no ESC t, while rows holding bytes above 127 start with ESC t 1.
		Assert.DoesNotContain(E + "t", rows[3]);
		Assert.StartsWith(E + "t\u0001" + E + "$", rows[4]);
		Assert.EndsWith("Accents: \u00a0 \u0085 \u0082 \u008a \u00a1 \u008d \u00a2 \u0095 \u0097 \u00a3", rows[4]);
		Assert.StartsWith(E + "t\u0001" + E + "$", rows[5]);
	}

	[Fact]
	public void fontStylesOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 5);
		string[] names = {"NORMAL", "BOLD", "ITALIC", "UNDERLINED", "double wide", "double strike", "subscript", "superscript"};
		// On and off codes come in pairs, one pair per name; NORMAL has neither.
		string[] codes = {"", "", "E", "F", "4", "5", "-\u0001", "-\0", "W\u0001", "W\0", "G", "H", "S\u0001", "T", "S\0", "T"};
		for (int i = 0; i < names.Length; i++) {
			string on = codes[2 * i] == "" ? "" : E + codes[2 * i], off = codes[2 * i + 1] == "" ? "" : E + codes[2 * i + 1];
			Assert.Equal(E + "$\0\0" + E + "P" + on + "This must be " + names[i] + off, rows[3 + i]);
		}
	}

	[Fact]
	public void proportionalFontsOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 6);
		// The HMI code shows the pitch and HMI are calculated. A4 then gives 2976 / 80 = 37 ("%"),
		// and column 20 gives 20 * 37 / 6 = 123 ("{"). Row 21 has no p codes.
		Assert.Equal(E + "${\0" + E + "P" + E + "c%\0" + E + "p\u0001Print at line 11 column 20" + E + "p\0", rows[11]);
		Assert.Equal(E + "${\0" + E + "P" + E + "c%\0Print at line 21 column 20", rows[21]);
	}

	[Fact]
	public void fontsOnEscP2() {
		string[] rows = print("EPSON-ESCP2", 7);
		// Roman is key 0, so its ESC k 0 is the same as the reset sent after the run.
		Assert.Contains(E + "p\u0001" + E + "k\0This should be Roman font" + E + "p\0" + E + "k\0", rows[0]);
		Assert.Contains(E + "p\u0001" + E + "k\u0001This should be Sans Serif font" + E + "p\0" + E + "k\0", rows[0]);
	}

	// No ESC t without autoChartSetSelection; PLAIN sends no control code for the same styled text
	[Fact]
	public void charsetAndPlainRules() {
		foreach (string type in PrinterFactory.getSupportedPrinters()) {
			TextPrinter printer = PrinterFactory.getPrinter(type);
			// The default job properties leave autoChartSetSelection off, so ä must not bring ESC
			// t.
			printer.startJob(new WindowsPrinter("Desk"), printer.getDefaultJobProperties());
			TextProperties p = printer.getDefaultTextProperties();
			p.bold = p.italic = p.underlined = p.doubleWide = p.doubleStrike = p.subscript = p.superscript = p.proportional = true;
			p.fontName = "Courier";
			printer.printString("Diaeresis: \u00e4", p);
			printer.endJob();
			string page = string.Join("\r\n", read());
			Assert.DoesNotContain(E + "t", page);
			// PLAIN writes the text in code page 437, where ä is byte 0x84, followed by CRLF and a
			// form feed, with no control codes.
			if (type == "PLAIN") Assert.Equal("Diaeresis: \u0084\r\n\f", page);
		}
	}
}
