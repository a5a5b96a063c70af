/*
 * Job settings; the defaults are 80 columns at pitch 10 on A4, with "1/6" line spacing.
 */
namespace J4L.TextPrinter {
	/// <summary>The properties of a print job.</summary>
	public class JobProperties {
		public int pitch = 10;
		public int cols = 80;
		public int topMargin = 0;
		public string interspacing = "1/6";
		public bool proportional;
		public bool autoChartSetSelection;
		public PaperSize paperSize = PaperSize.A4;
	}
}
