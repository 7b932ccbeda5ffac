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

		/// <summary>
		/// The handle of the control that has the keyboard focus in the active form (zero when none), found through the
		/// forms' active controls so that it works where user32 is not available.
		/// </summary>
		public static System.IntPtr GetFocus()
		{
			System.Windows.Forms.Control control = System.Windows.Forms.Form.ActiveForm;
			while (control is System.Windows.Forms.ContainerControl container && container.ActiveControl != null)
				control = container.ActiveControl;
			return control != null && control.IsHandleCreated ? control.Handle : System.IntPtr.Zero;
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
