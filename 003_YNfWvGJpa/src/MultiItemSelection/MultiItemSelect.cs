/*
 * Presents one hierarchy item as a multi-item selection. The selection info reports one item in
 * one hierarchy, and GetSelectedItems writes that item into the caller's array.
 */
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MultiItemSelection
{
[SuppressMessage("Microsoft.Usage", "CA2213")]
internal sealed class MultiItemSelect : IVsMultiItemSelect
{
  private IVsHierarchy m_hierarchy;
  private uint m_itemId;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public MultiItemSelect(IVsHierarchy hierarchy, uint itemId)
  {
    this.m_hierarchy = hierarchy;
    this.m_itemId = itemId;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetSelectionInfo(out uint pcItems, out int pfSingleHierarchy)
  {
    pcItems = 1U;
    pfSingleHierarchy = 1;
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetSelectedItems(
    uint grfGSI,
    uint cItems,
    VSITEMSELECTION[] rgItemSel)
  {
    // A negative failure HRESULT is returned when the caller asks for more items than the array
    // can hold. Otherwise only index 0 is written, whatever cItems and grfGSI say.
    if ((long) cItems > (long) rgItemSel.Length)
      return -2147467259;
    VSITEMSELECTION vsitemselection;
    vsitemselection.itemid = this.m_itemId;
    vsitemselection.pHier = this.m_hierarchy;
    rgItemSel[0] = vsitemselection;
    return 0;
  }
}
}
