/*
 * Maps a legacy IVsTextView to the WPF element that hosts it, using the editor adapters factory
 * from the Visual Studio component model. The factory is resolved on first use and cached in a
 * field.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.TextManager.Interop;

namespace EditorAdapters
{
internal class EditorAdapterService : IEditorAdapterService
{
  private IVsEditorAdaptersFactoryService m_editorAdaptersFactoryService;

  /// <summary>
  /// The first call resolves the factory through IIntegratedServiceProvider and SComponentModel,
  /// and later calls return the cached instance. There is no locking, so two simultaneous first
  /// calls may each resolve it.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  [SpecialName]
  private IVsEditorAdaptersFactoryService GetEditorAdaptersFactoryService()
  {
    if (this.m_editorAdaptersFactoryService == null)
    {
      IComponentModel componentModel = (IComponentModel) ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SComponentModel>();
      this.m_editorAdaptersFactoryService = componentModel.GetService<IVsEditorAdaptersFactoryService>();
    }
    return this.m_editorAdaptersFactoryService;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public FrameworkElement GetHostElement(IVsTextView ivTextView)
  {
    // The WPF view's VisualElement is cast directly to FrameworkElement.
    return (FrameworkElement) this.GetEditorAdaptersFactoryService().GetWpfTextView(ivTextView).VisualElement;
  }
}
}
