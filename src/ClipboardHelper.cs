/// <summary>
/// Copies text to the clipboard. There is no system clipboard here, so the text is kept in
/// CopyBuffer, where the last exported string can be read back.
/// </summary>
public static class ClipboardHelper
{
	public static string CopyBuffer { get; set; }

	public static void ExportString( string text )
	{
		CopyBuffer = text;
	}
}
