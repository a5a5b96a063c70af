/*
 * A Windows Forms demo that takes a printer name, a printer type and one of eight sample jobs from
 * the user, then prints that sample. The Print handler builds a WindowsPrinter port from the typed
 * name and a TextPrinter from the chosen type, and keeps both in fields that every sample method
 * reads. Each sample fetches default job properties, calls startJob with the port, prints text or
 * lines, and then calls endJob. Errors are written to the console, not shown on the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using J4L.TextPrinter;
using J4L.TextPrinter.Ports;

public class ExamplesFrm : System.Windows.Forms.Form {
	/// <summary>
	/// Assigned only in BtnPrintClick, so the sample methods below depend on that handler having
	/// run first.
	/// </summary>
	private WindowsPrinter port;
    private TextPrinter printer;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Button btnQuit;
	private System.Windows.Forms.ComboBox comboBox1;
	private System.Windows.Forms.ComboBox comboBox2;
	private System.Windows.Forms.Button btnPrint;
	   
	public ExamplesFrm() {
		InitializeComponent();
        // Fills the type list from the factory so that the type chosen on the form is one
        // getPrinter is given back later.
        String [] names = PrinterFactory.getSupportedPrinters();
        for (int i=0;i<names.GetLength(0);i++) {
            comboBox1.Items.Add(names[i]);
        }
        // Setting SelectedIndex to 0 on an empty ComboBox throws ArgumentOutOfRangeException, so
        // this line assumes the factory reports at least one type.
        comboBox1.SelectedIndex = 0;
        // comboBox2 already holds the eight sample names added in InitializeComponent, so index 0
        // selects the purchase order sample.
        comboBox2.SelectedIndex = 0;
        textBox1.Text = "MyPrinterName";
	}

	/// <summary>
	/// Creates, places and labels the controls, and wires the Print and Quit buttons to their Click
	/// handlers; it must run before the constructor touches any control.
	/// </summary>
	private void InitializeComponent() {
        this.btnPrint = new System.Windows.Forms.Button();
        this.comboBox2 = new System.Windows.Forms.ComboBox();
        this.comboBox1 = new System.Windows.Forms.ComboBox();
        this.btnQuit = new System.Windows.Forms.Button();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // btnPrint
        // 
        this.btnPrint.Location = new System.Drawing.Point(72, 144);
        this.btnPrint.Name = "btnPrint";
        this.btnPrint.TabIndex = 6;
        this.btnPrint.Text = "Print";
        this.btnPrint.Click += new System.EventHandler(this.BtnPrintClick);
        // 
        // comboBox2
        // 
        this.comboBox2.Items.AddRange(new object[] {
            "Print Purchase Order report",
            "Print Test Character Pitch",
            "Print Test Line spacing",
            "Print Test Character set",
            "Print Test Lines",
            "Print Test Font Styles",
            "Print Test Proportional Fonts",
            "Print Test Fonts"});
        this.comboBox2.Location = new System.Drawing.Point(112, 88);
        this.comboBox2.Name = "comboBox2";
        this.comboBox2.Size = new System.Drawing.Size(256, 21);
        this.comboBox2.TabIndex = 5;
        this.comboBox2.Text = "comboExample";
        this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.ComboBox2SelectedIndexChanged);
        // 
        // comboBox1
        // 
        this.comboBox1.Location = new System.Drawing.Point(112, 56);
        this.comboBox1.Name = "comboBox1";
        this.comboBox1.Size = new System.Drawing.Size(256, 21);
        this.comboBox1.TabIndex = 4;
        this.comboBox1.Text = "comboType";
        // 
        // btnQuit
        // 
        this.btnQuit.Location = new System.Drawing.Point(208, 144);
        this.btnQuit.Name = "btnQuit";
        this.btnQuit.TabIndex = 7;
        this.btnQuit.Text = "Quit";
        this.btnQuit.Click += new System.EventHandler(this.BtnQuitClick);
        // 
        // textBox1
        // 
        this.textBox1.Location = new System.Drawing.Point(112, 24);
        this.textBox1.Name = "textBox1";
        this.textBox1.TabIndex = 1;
        this.textBox1.Text = "txtPrinter";
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(16, 24);
        this.label1.Name = "label1";
        this.label1.TabIndex = 0;
        this.label1.Text = "Printer";
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(16, 56);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(80, 23);
        this.label2.TabIndex = 2;
        this.label2.Text = "Type";
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(16, 96);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(80, 23);
        this.label3.TabIndex = 3;
        this.label3.Text = "Example";
        // 
        // ExamplesFrm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(384, 190);
        this.Controls.Add(this.btnQuit);
        this.Controls.Add(this.btnPrint);
        this.Controls.Add(this.comboBox2);
        this.Controls.Add(this.comboBox1);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.textBox1);
        this.Controls.Add(this.label1);
        this.Name = "ExamplesFrm";
        this.Text = "Examples";
        this.ResumeLayout(false);
    }

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	public static void Main(string[] args) {
		// Closing this form ends the message loop that Run starts, which ends the program.
		Application.Run(new ExamplesFrm());
	}

    private void ComboBox2SelectedIndexChanged(object sender, System.EventArgs e) {
	}
	    

    /// <summary>
    /// Builds a fresh port and printer on every click, so edits to the name or type take effect on
    /// the next print.
    /// </summary>
    void BtnPrintClick(object sender, System.EventArgs e) {
		try {
            port = new WindowsPrinter(textBox1.Text);
			
			printer = PrinterFactory.getPrinter((string)comboBox1.SelectedItem);
            
            printer.debug = true;
			
            // The index order must match the item order added to comboBox2; for example, index 3
            // is "Print Test Character set" and runs charset(). Reordering the list means
            // reordering these checks.
            if (comboBox2.SelectedIndex == 0) order();
			if (comboBox2.SelectedIndex == 1) pitch();
			if (comboBox2.SelectedIndex == 2) interspacing();
            if (comboBox2.SelectedIndex == 3) charset();
			if (comboBox2.SelectedIndex == 4) lines();
            if (comboBox2.SelectedIndex == 5) fontStyle();
			if (comboBox2.SelectedIndex == 6) proportionalFont();
            if (comboBox2.SelectedIndex == 7) fonts();
            
		}
		catch (Exception exc) {
			// Only the message is written here, without the stack trace the sample methods print.
			Console.WriteLine(exc.Message);
		}
    }
	
	/// <summary>
	/// This is the main form, so closing it exits the application.
	/// </summary>
	void BtnQuitClick(object sender, System.EventArgs e) {
		this.Close();
	}
	
	/// <summary>
	/// Prints a purchase order from fixed positions, each printString taking a row and then a
	/// column, so the calls can come in any order.
	/// </summary>
	public void order() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            printer.startJob(port, prop);
			prop.pitch = 12;
			
			TextProperties prop1 = printer.getDefaultTextProperties();
            
			TextProperties prop2 = printer.getDefaultTextProperties();
			prop2.bold = true;
			
			TextProperties prop3 = printer.getDefaultTextProperties();
			prop3.italic = true;
			
			// Rows 3 to 8 form the header block, with labels at column 9 and values at columns 21
			// and 41.
			printer.printString("Purchase Order",3,9,prop2);
			printer.printString("High",7,21,prop1);
			printer.printString("London",7,41,prop1);
			printer.printString("Elmfield Road 3",6,41,prop1);
			printer.printString("Company1",5,41,prop1);
			printer.printString("X",8,21,prop1);
			printer.printString("13/00/1999",6,21,prop1);
			printer.printString("O109Bis",5,21,prop1);
			printer.printString("Approved",8,9,prop1);
			printer.printString("Priority",7,9,prop1);
			printer.printString("Number",5,9,prop1);
			printer.printString("Date",6,9,prop1);
			
	        // Column headings on row 12 use the bold properties and sit inside the frame drawn
	        // next.
	        printer.printString("Priority",12,38,prop2);
			printer.printString("Amount",12,64,prop2);
			printer.printString("Price",12,58,prop2);
			printer.printString("Quantity",12,48,prop2);
			printer.printString("Description",12,20,prop2);
			printer.printString("Article",12,10,prop2);
			printer.printRectangle(8,11,71,31);
			
			// Row 13 separates the headings from the item rows, spanning the same columns 8 to 71
			// as the frame.
			printer.printHorizontalLine(13,8,71);
			
			printer.printString("Low",14,41,prop1);
			printer.printString("300",14,65,prop1);
			printer.printString("1",14,58,prop1);
			printer.printString("300",14,50,prop1);
			printer.printString("123456789012345678",14,22,prop1);
			printer.printString("A0301",14,9,prop1);
			
			printer.printString("Low",16,41,prop1);
			printer.printString("200",16,65,prop1);
			printer.printString("1",16,58,prop1);
			printer.printString("200",16,50,prop1);
			printer.printString("CD-ROM writer",16,22,prop1);
			printer.printString("B0301",16,9,prop1);
			
			printer.printString("Medium",18,41,prop1);
			printer.printString("330",18,65,prop1);
			printer.printString("1",18,58,prop1);
			printer.printString("330",18,50,prop1);
			printer.printString("Laptop SP",18,22,prop1);
			printer.printString("C0405",18,9,prop1);
			
			// The total 830 is a literal equal to 300 + 200 + 330 from the amount column; it is
			// not computed, so it must be edited by hand if the items change.
			printer.printString("830",32,65,prop1);
			printer.printString("Total",32,58,prop1);
			
			printer.printString("Page 1",56,65,prop3);
			
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //order
    
    /// <summary>
    /// Prints accented letters with automatic character set selection turned on.
    /// </summary>
    public void charset() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.autoChartSetSelection = true;
			prop.topMargin = 3;
            printer.startJob(port, prop);
			
			// Calls without a row or column print at the current position, so each newLine moves
			// the next string down.
			printer.printString("Trying to print some characters that require a symbol set change: ");
            printer.newLine();
            printer.printString("Accents: á à é è í ì ó ò ù ú");
            printer.newLine();
            printer.printString("Diaeresis: ä ë ï ö ü");
            printer.newLine();
            
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //charset
    
    /// <summary>
    /// Sets proportional spacing at both job and text level, then prints one proportional block and
    /// one fixed block for comparison.
    /// </summary>
    public void proportionalFont() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.proportional = true;//this test character pitch properties
            printer.calculatePitchAndHMI = true;
            prop.paperSize = PaperSize.A4;
            prop.cols=80;
			printer.startJob(port, prop);
			
			TextProperties p1 = printer.getDefaultTextProperties();
			p1.proportional = true;//this test proportional only
			// Rows 9 to 13 and rows 19 to 23 use the same columns 0, 20, 40 and 60, so the two
			// blocks can be lined up by eye.
			printer.printString("Proportional characters test 0",9,0,p1);

			printer.printString("Print at line 10 column 0",10,0,p1);
			printer.printString("Print at line 11 column 20",11,20,p1);
			printer.printString("Print at line 12 column 40",12,40,p1);
			printer.printString("Print at line 13 column 60",13,60,p1);

			TextProperties p2 = printer.getDefaultTextProperties();
			p2.proportional = false;
			printer.printString("Fixed Characters test",19,0,p2);

			printer.printString("Print at line 20 column 0",20,0,p2);
			printer.printString("Print at line 21 column 20",21,20,p2);
			printer.printString("Print at line 22 column 40",22,40,p2);
			printer.printString("Print at line 23 column 60",23,60,p2);
            
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //proportionalFont
    
    /// <summary>
    /// Draws a frame with one horizontal and one vertical line; the horizontal line reuses the
    /// frame's 10 and 60, and the vertical line its 10 and 50.
    /// </summary>
    public void lines() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            printer.startJob(port, prop);
            
			printer.printRectangle(10,10,60,50);
			printer.printHorizontalLine(15,10,60);
			printer.printVerticalLine(35,10,50);
            
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //lines
    
    public void interspacing() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.topMargin = 3;
            prop.interspacing="1/8";
            printer.startJob(port, prop);
            printer.printString("This is a 1/8 line spacing example. The following 8 lines will be take 1 inch");
			printer.newLine();
            
			 for (int i=0;i<8;i++) {
                printer.printString("Line "+i);
				printer.newLine();
             }
            
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //interspacing
    
    /// <summary>
    /// The job pitch of 12 applies to strings printed without properties, so the first
    /// "123456789012" is described as one inch wide.
    /// </summary>
    public void pitch() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.topMargin = 3;
            prop.pitch = 12;
            printer.startJob(port, prop);
            printer.printString("This is a pitch (font size) example ( 12 characters per inch):");
			printer.newLine();
			printer.printString("123456789012");
			printer.newLine();
			
            TextProperties p1 = printer.getDefaultTextProperties();
			p1.pitch = 10;
			// This label has no properties, so it still uses the job pitch; only the digits after
			// it use p1 with pitch 10.
			printer.printString("This is a pitch (font size) example ( 10 characters per inch):");
			printer.newLine();
			printer.printString("123456789012",p1);
			
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //pitch
    
    /// <summary>
    /// Prints one line in each of the first two fonts reported by the printer, falling back to
    /// Courier and Roman.
    /// </summary>
    public void fonts() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.proportional = true;
            prop.paperSize = PaperSize.A4;
            prop.cols=80;
            printer.startJob(port, prop);
            
			string f1 = "Courier";
			string f2 = "Roman";
			
			//get the two fonts to test
			int q=0;
			IDictionaryEnumerator iter = printer.getSupportedFonts();
			// If only one font is reported, f1 is replaced and f2 stays "Roman"; with none, both
			// defaults remain.
			while (iter.MoveNext() && q<2) {
				q++;
				if (q==1) f1 = (string) iter.Value;
				if (q==2) f2 = (string) iter.Value;
			}

			TextProperties p1 = printer.getDefaultTextProperties();
			p1.fontName = f1;
			p1.proportional = true;
			printer.printString("This should be "+f1+" font",p1);
            
			TextProperties p2 = printer.getDefaultTextProperties();
			p2.fontName = f2;
			p2.proportional = true;
			printer.printString("This should be "+f2+" font",p2);
            
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
			Console.WriteLine(exc.StackTrace);
		}
    } //fonts
    
    /// <summary>
    /// Prints one line per style, each with a fresh TextProperties from the constructor, so only
    /// one attribute is set on each line.
    /// </summary>
    public void fontStyle() {
		try {
            JobProperties prop = printer.getDefaultJobProperties();
            prop.topMargin = 3;
            printer.startJob(port, prop);
			
			TextProperties p1 = new TextProperties();
			printer.printString("This must be NORMAL",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.bold = true;
			printer.printString("This must be BOLD",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.italic = true;
			printer.printString("This must be ITALIC",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.underlined = true;
			printer.printString("This must be UNDERLINED",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.doubleWide = true;
			printer.printString("This must be double wide",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.doubleStrike = true;
			printer.printString("This must be double strike",p1);
			printer.newLine();
			
			p1 = new TextProperties();
			p1.subscript = true;
			printer.printString("This must be subscript",p1);
			printer.newLine();
			p1 = new TextProperties();
			p1.superscript = true;
			printer.printString("This must be superscript",p1);
			printer.newLine();
			
			printer.endJob();
		}
		catch (Exception exc) {
			Console.WriteLine(exc.Message);
            Console.WriteLine(exc.StackTrace);
        }
    } //fontStyle
}
