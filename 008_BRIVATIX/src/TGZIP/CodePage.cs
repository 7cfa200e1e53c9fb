/*
 * Names the Windows code page numbers for Big5 and UTF-8 text encodings.
 */
namespace TGZIP
{
	public enum CodePage
	{
		BIG5 = 950,
		UTF8 = 65001
	}
}
