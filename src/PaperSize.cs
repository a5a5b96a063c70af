namespace J4L.TextPrinter {
	/// <summary>A paper size; its width is in 1/360 inch.</summary>
	public class PaperSize {
		/// <summary>
		/// A width of 2976 holds 80 columns at pitch 10, since 80 * 36 = 2880.
		/// </summary>
		public static readonly PaperSize A4 = new PaperSize(2976);
		public int width;

		public PaperSize(int width) {
			this.width = width;
		}
	}
}
