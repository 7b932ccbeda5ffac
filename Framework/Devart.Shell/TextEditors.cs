namespace Devart.Shell
{
	public enum TextEditorType
	{
		Sql,
		CodeEditor,
		TextEditorTypeSqlServer,
		TextEditorTypePLSQL
	}

	public interface ITextEditor
	{
		string Text { get; set; }

		bool Modified { get; set; }
	}

	public interface ICodeEditor : ITextEditor
	{
	}

	public interface ITextEditorService
	{
		ITextEditor CreateEditor(TextEditorType editorType);
	}
}
