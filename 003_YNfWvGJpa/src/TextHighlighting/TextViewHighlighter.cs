/*
 * Draws highlight rectangles over text in a Visual Studio editor view. Attach must run first. It
 * stores the legacy view and its buffer, finds the matching WPF view through the adapters factory
 * reached via DTE, and re-raises that view's layout changes as LayoutChanged. It also obtains a
 * named adornment layer, inserting that layer by reflection into the editor's layer ordering when
 * it does not exist yet. RenderMarker turns a line/column rectangle into a span and draws a frozen
 * image of its marker geometry, with optional fill and dashed border, on that layer.
 * ClearAdornments removes every image from the layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Devart.Common;
using Devart.DbForge.Integration.Interfaces;
using EnvDTE80;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using ServiceProviders;

namespace TextHighlighting
{
internal class TextViewHighlighter : INativeTextHighlighter
{
  private IVsTextView m_aTV;
  private IVsTextLines m_aIVsTextLines;
  private IWpfTextView m_aIWpfTextView;
  /// <summary>
  /// Null until Attach has run. ClearAdornments and CanRender check it before use.
  /// </summary>
  private IAdornmentLayer m_aLayer;
  private EventHandler m_layoutChanged;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Attach(IVsTextView ITV, DTE2 dte)
  {
    this.m_aTV = ITV;
    this.m_aTV.GetBuffer(out this.m_aIVsTextLines);
    this.m_aIWpfTextView = ServiceProviderHelper.GetComponentModelService<SComponentModel, IComponentModel>(dte).GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(this.m_aTV);
    this.m_aIWpfTextView.LayoutChanged += new EventHandler<TextViewLayoutChangedEventArgs>(this.OnTextViewLayoutChanged);
    this.m_aLayer = this.GetHighlightLayer(this.m_aIWpfTextView);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [SpecialName]
  public FrameworkElement GetVisualElement()
  {
    return (FrameworkElement) this.m_aIWpfTextView.VisualElement;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void ClearAdornments()
  {
    if (this.m_aLayer == null)
      return;
    this.m_aLayer.RemoveAllAdornments();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public Geometry GetMarkerGeometry(int spanStart, int spanEnd, ref object span)
  {
    // spanStart and spanEnd are positions in the view's current snapshot, and Span.FromBounds
    // throws if end precedes start. The SnapshotSpan is handed back boxed through the ref
    // parameter.
    SnapshotSpan snapshotSpan = new SnapshotSpan(this.m_aIWpfTextView.TextSnapshot, Span.FromBounds(spanStart, spanEnd));
    span = snapshotSpan;
    return this.m_aIWpfTextView.TextViewLines.GetMarkerGeometry(snapshotSpan);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void RenderMarker(System.Drawing.Rectangle wordRange, System.Drawing.Color backColor, System.Drawing.Color borderColor, System.Drawing.Drawing2D.DashStyle dashStyle)
  {
    // Drawing is skipped without a layer, on a closed view, or when the view's snapshot lags the
    // buffer's current version, because line/column positions would then refer to text the view
    // does not show.
    if (!this.CanRender())
      return;
    int start;
    int end;
    int virtualSpaces;
    this.m_aTV.GetNearestPosition(wordRange.Top, wordRange.Left, out start, out virtualSpaces);
    this.m_aTV.GetNearestPosition(wordRange.Bottom, wordRange.Right, out end, out virtualSpaces);
    SnapshotSpan snapshotSpan = new SnapshotSpan(this.m_aIWpfTextView.TextSnapshot, Span.FromBounds(start, end));
    Geometry markerGeometry = this.m_aIWpfTextView.TextViewLines.GetMarkerGeometry(snapshotSpan);
    // The editor returns null geometry when the span is not visible, so nothing is drawn.
    if (markerGeometry == null)
      return;
    SolidColorBrush solidColorBrush = null;
    // Only Color.Empty means no fill. Alpha is forced to 255, so a transparent ARGB color still
    // produces an opaque brush.
    if (backColor != System.Drawing.Color.Empty)
    {
      solidColorBrush = new SolidColorBrush(Color.FromArgb(byte.MaxValue, backColor.R, backColor.G, backColor.B));
      solidColorBrush.Freeze();
    }
    Pen pen = null;
    if (borderColor != System.Drawing.Color.Empty)
    {
      SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(byte.MaxValue, borderColor.R, borderColor.G, borderColor.B));
      brush.Freeze();
      pen = new Pen(brush, 1.0);
      // Dash and gap lengths are multiples of the pen's 1.0 thickness. Solid and any other style
      // leave the pen without dashes.
      if (dashStyle == System.Drawing.Drawing2D.DashStyle.Dot)
        pen.DashStyle = new System.Windows.Media.DashStyle((IEnumerable<double>) new List<double>()
        {
          0.0,
          2.0
        }, 0.0);
      else if (dashStyle == System.Drawing.Drawing2D.DashStyle.Dash)
        pen.DashStyle = new System.Windows.Media.DashStyle((IEnumerable<double>) new List<double>()
        {
          2.0,
          2.0
        }, 0.0);
      else if (dashStyle == System.Drawing.Drawing2D.DashStyle.DashDot)
        pen.DashStyle = new System.Windows.Media.DashStyle((IEnumerable<double>) new List<double>()
        {
          2.0,
          2.0,
          0.0,
          2.0
        }, 0.0);
      else if (dashStyle == System.Drawing.Drawing2D.DashStyle.DashDotDot)
        pen.DashStyle = new System.Windows.Media.DashStyle((IEnumerable<double>) new List<double>()
        {
          2.0,
          2.0,
          0.0,
          2.0,
          0.0,
          2.0
        }, 0.0);
      pen.Freeze();
    }
    // A null brush draws no fill and a null pen draws no border.
    GeometryDrawing geometryDrawing = new GeometryDrawing(solidColorBrush, pen, markerGeometry);
    geometryDrawing.Freeze();
    DrawingImage drawingImage = new DrawingImage(geometryDrawing);
    drawingImage.Freeze();
    Image element = new Image();
    element.Source = drawingImage;
    UnsafeNativeMethods.FixFPU(true);
    // A DrawingImage is laid out from its drawing's own bounds, so the image is placed at the
    // geometry's top-left corner.
    Canvas.SetLeft(element, markerGeometry.Bounds.Left);
    Canvas.SetTop(element, markerGeometry.Bounds.Top);
    // TextRelative placement ties the image to snapshotSpan, so it moves with the text and the
    // editor removes it when those lines are reformatted.
    this.m_aLayer.AddAdornment(AdornmentPositioningBehavior.TextRelative, new SnapshotSpan?(snapshotSpan), (object) null, element, (AdornmentRemovedCallback) null);
  }

  public event EventHandler LayoutChanged
  {
    // Same compare-and-swap subscription loop as in the other event accessors, using
    // Delegate.Combine and Delegate.Remove.
    [MethodImpl(MethodImplOptions.NoInlining)] add
    {
      EventHandler eventHandler = this.m_layoutChanged;
      EventHandler comparand;
      do
      {
        comparand = eventHandler;
        eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_layoutChanged, (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value), comparand);
      }
      while (eventHandler != comparand);
    }
    [MethodImpl(MethodImplOptions.NoInlining)] remove
    {
      EventHandler eventHandler = this.m_layoutChanged;
      EventHandler comparand;
      do
      {
        comparand = eventHandler;
        eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_layoutChanged, (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value), comparand);
      }
      while (eventHandler != comparand);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [SpecialName]
  private bool CanRender()
  {
    return this.m_aLayer != null && !this.m_aIWpfTextView.IsClosed && this.m_aIWpfTextView.TextBuffer.CurrentSnapshot.Version.VersionNumber == this.m_aIWpfTextView.TextSnapshot.Version.VersionNumber;
  }

  /// <summary>
  /// The layer is first looked up by name, which fails when no layer with that name is defined, and
  /// is then registered. When both attempts fail, both exceptions are carried in
  /// GetAdornmentLayerException.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private IAdornmentLayer GetHighlightLayer(IWpfTextView aIWpfTextView)
  {
    Exception innerException = null;
    try
    {
      return aIWpfTextView.GetAdornmentLayer("DevartHighlightLayer");
    }
    catch (Exception ex)
    {
      innerException = ex;
    }
    try
    {
      return this.RegisterHighlightLayer(aIWpfTextView);
    }
    catch (Exception registerException)
    {
      throw new GetAdornmentLayerException(innerException, registerException);
    }
  }

  /// <summary>
  /// Reads non-public fields of the editor's view implementation by name and supports two layouts.
  /// With a name-to-rank dictionary, the new layer takes the rank of
  /// SelectionAndProvisionHighlight, and that rank and every higher one move up by 1. For example,
  /// {Text:3, SelectionAndProvisionHighlight:5, Caret:6} becomes {Text:3, DevartHighlightLayer:5,
  /// SelectionAndProvisionHighlight:6, Caret:7}. Without the dictionary, the name is inserted into
  /// a ranked list just before SelectionAndProvisionHighlight.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private IAdornmentLayer RegisterHighlightLayer(IWpfTextView itextView)
  {
    object factoryService = itextView.GetType().GetField("_factoryService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(itextView);
    FieldInfo field = factoryService.GetType().GetField("OrderedViewLayerDefinitions", BindingFlags.Instance | BindingFlags.NonPublic);
    if (field == (FieldInfo) null)
    {
      object baseLayer = itextView.GetType().GetField("_baseLayer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(itextView);
      object layerRanker = baseLayer.GetType().GetField("_layerRanker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(baseLayer);
      IList<string> rankedNames = (IList<string>) layerRanker.GetType().GetField("_rankedNames", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layerRanker);
      // If SelectionAndProvisionHighlight is absent, IndexOf returns -1 and Insert throws, and
      // GetHighlightLayer wraps that exception.
      rankedNames.Insert(rankedNames.IndexOf("SelectionAndProvisionHighlight"), "DevartHighlightLayer");
    }
    else
    {
      Dictionary<string, int> layerRanks = (Dictionary<string, int>) field.GetValue(factoryService);
      int highlightRank = 0;
      // The rank check keeps registration from shifting ranks a second time when the layer name is
      // already present.
      if (!layerRanks.TryGetValue("DevartHighlightLayer", out highlightRank))
      {
        int selectionRank = layerRanks["SelectionAndProvisionHighlight"];
        // The keys are copied to an array because the loop writes values back into the dictionary
        // while iterating.
        foreach (string key in ((IEnumerable<string>) layerRanks.Keys).ToArray<string>())
        {
          if (layerRanks[key] >= selectionRank)
            ++layerRanks[key];
        }
        layerRanks.Add("DevartHighlightLayer", selectionRank);
      }
    }
    return itextView.GetAdornmentLayer("DevartHighlightLayer");
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void OnTextViewLayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
  {
    EventHandler eventHandler = this.m_layoutChanged;
    if (eventHandler == null)
      return;
    // Subscribers receive the WPF view as sender and empty args instead of the editor's layout
    // details.
    eventHandler(sender, EventArgs.Empty);
  }
}
}
