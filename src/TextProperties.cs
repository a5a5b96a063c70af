namespace J4L.TextPrinter {
	/// <summary>The properties of a piece of text; fontName null is the printer's default font.</summary>
	public class TextProperties {
		/// <summary>
		/// getDefaultTextProperties replaces it with the job's pitch.
		/// </summary>
		public int pitch = 10;
		public bool proportional, bold, italic, underlined, doubleWide, doubleStrike, subscript, superscript;
		public string fontName;

		internal TextProperties copy() {
			// All fields are values or strings, so the shallow copy is independent.
			return (TextProperties) MemberwiseClone();
		}
	}
}
