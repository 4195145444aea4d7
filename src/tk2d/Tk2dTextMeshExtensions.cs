namespace peldador.tk2d
{
	public static class Tk2dTextMeshExtensions
	{
		/// <summary>
		/// Puts the text in place of the authored one, scaled down to fit its bounds.
		/// </summary>
		public static void FormatTextMeshFollowingTemplate(this tk2dTextMesh textMesh, string text)
		{
			new Tk2dTextMeshContainer(textMesh).FormatTextMeshFollowingTemplate(text, true);
		}
	}
}
