using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// Options of comparing the edited state of an object with the server's and of scripting the difference.
	/// </summary>
	public interface ISchemaComparisonOptions : IOptionGroup
	{
	}

	/// <summary>
	/// Makes the comparison options the editors script their changes with.
	/// </summary>
	public interface IDbObjectScriptGenerationHelper
	{
		ISchemaComparisonOptions CreateMinimalSynchronizationOptions();

		void TuneSynchronizationOptions(IOptionGroup options);
	}
}
