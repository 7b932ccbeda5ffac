/*
 * Wraps a managed value as a COM-visible IVsUIObject holding the data, a VsUI type name and a
 * format number. Create chooses the type name from the value's exact runtime type and uses format
 * 0 in every case. The getters return the stored fields with HRESULT 0, and Equals compares
 * another object's data with this one's.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Devart;
using Microsoft.VisualStudio.Shell.Interop;

namespace UIObjects
{
[SuppressMessage("Microsoft.Interoperability", "CA1405", Justification = "Must be public. We are exposing to the COM")]
[ComVisible(true)]
internal class VsUIValue : IVsUIObject
{
  private object m_data;
  private string m_typeName;
  private uint m_format;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public VsUIValue(object data, string typeName, uint format)
  {
    this.m_data = data;
    this.m_typeName = typeName;
    this.m_format = format;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Equals(IVsUIObject otherObject, out bool equals)
  {
    object ppUIObject;
    // A failure HRESULT from the other object's get_Data becomes an exception instead of a
    // returned code.
    Marshal.ThrowExceptionForHR(otherObject.get_Data(out ppUIObject));
    // Boxed values compare by type and value, so int 1 and uint 1 are not equal.
    equals = object.Equals(ppUIObject, this.m_data);
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int get_Data(out object pvar)
  {
    pvar = this.m_data;
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int get_Format(out uint pFormat)
  {
    pFormat = this.m_format;
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int get_Type(out string pszTypeName)
  {
    // A null type name is reported as VsUI.String.
    pszTypeName = this.m_typeName ?? "VsUI.String";
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static VsUIValue Create(object value)
  {
    Guard.ArgumentNotNull(value, nameof (value));
    // The checks match exact runtime types only. For example, Create(5L) throws "Value of type
    // Int64 not supported", and a short or a float fails the same way.
    if (value is string)
      return new VsUIValue(value, "VsUI.String", 0U);
    if (value is bool)
      return new VsUIValue(value, "VsUI.Boolean", 0U);
    if (value is int)
      return new VsUIValue(value, "VsUI.Int32", 0U);
    if (value is byte)
      return new VsUIValue(value, "VsUI.Byte", 0U);
    if (value is uint)
      return new VsUIValue(value, "VsUI.DWord", 0U);
    if (value is ulong)
      return new VsUIValue(value, "VsUI.QWord", 0U);
    if (value is double)
      return new VsUIValue(value, "VsUI.Double", 0U);
    if (value is IVsUIDataSource)
      return new VsUIValue(value, "VsUI.DataSource", 0U);
    throw new NotSupportedException(string.Format("Value of type {0} not supported", value.GetType().Name));
  }
}
}
