namespace Devart.Common
{
	/// <summary>
	/// Native helpers.
	/// </summary>
	public static class UnsafeNativeMethods
	{
		/// <summary>
		/// Restores the floating-point control word that native drawing code may change; nothing to restore outside Windows.
		/// </summary>
		public static void FixFPU(bool force)
		{
		}
	}
}

namespace Devart.Common
{
	/// <summary>
	/// The highlight layer of a text view could neither be found nor registered.
	/// </summary>
	public class GetAdornmentLayerException : System.Exception
	{
		public GetAdornmentLayerException(System.Exception findException, System.Exception registerException)
			: base("The highlight layer of the text view is not available: " + registerException.Message, findException)
		{
		}
	}
}
