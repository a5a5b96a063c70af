using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using J4L.TextPrinter;
using Xunit;

// Drives the window as a user would and reads what the spooler stand-in wrote.
public class ExamplesFrmTests : IDisposable {
	static readonly string spool = Path.Combine(Path.GetTempPath(), "textprinter-tests");
	ExamplesFrm form = new ExamplesFrm();
	StringWriter console = new StringWriter();

	public ExamplesFrmTests() {
		if (Directory.Exists(spool)) Directory.Delete(spool, true);
		Directory.CreateDirectory(spool);
		Environment.SetEnvironmentVariable("PRINTER_SPOOL", spool);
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
		types.Text = type;
		((ComboBox) control("comboBox2")).SelectedIndex = example;
		((Button) control("btnPrint")).PerformClick();
		string file = Path.Combine(spool, "Desk.prn");
		if (!File.Exists(file)) return null;
		return new string(File.ReadAllBytes(file).Select(b => (char) b).ToArray()).Split(new string[] {"\r\n"}, StringSplitOptions.None);
	}

	static string row(params object[] parts) {
		return string.Concat(parts.Select(part => part is int ? new string(' ', (int) part) : part));
	}

	[Fact]
	public void startShowsPrinterTypesAndExamples() {
		ComboBox types = (ComboBox) control("comboBox1"), examples = (ComboBox) control("comboBox2");
		Assert.Equal("MyPrinterName", control("textBox1").Text);
		Assert.Equal(PrinterFactory.getSupportedPrinters(), types.Items.Cast<string>());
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
		Assert.Equal(52, rows.Length);
	}

	[Fact]
	public void errorsWriteNoFileAndShowOnTheConsole() {
		Assert.Null(print("PLAIN", 0, ""));
		Assert.Contains("Cannot open printer", console.ToString());
		Assert.Null(print("NOSUCH", 0));
		Assert.Contains("Unsupported printer type", console.ToString());
		Assert.Empty(Directory.GetFiles(spool));
	}
}
