/*
 * Declares a tool window pane type with a fixed GUID. Its only member is an empty constructor, so
 * all behavior comes from VsToolWindowPaneBase.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Devart.DbForge.Integration
{
[Guid("F89B10A0-567A-469F-A0E6-ED97FDF4A36B")]
public class ExecutionHistoryPane : VsToolWindowPaneBase
{
  [MethodImpl(MethodImplOptions.NoInlining)]
  public ExecutionHistoryPane()
  {
  }
}
}
