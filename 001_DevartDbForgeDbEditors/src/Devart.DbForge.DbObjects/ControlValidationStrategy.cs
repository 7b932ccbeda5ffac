/*
 * Ties a DevExpress editor to an Apply event that listeners use to validate and commit its value,
 * and keeps a set of dependent controls in step with the editor's enabled and read-only state. The
 * base constructor calls the virtual Subscribe, which picks what triggers Apply. The base class
 * raises it from the editor's Validating event and lets a handler cancel it to keep focus.
 * Subclasses add or swap in value-change triggers for check boxes, spin editors, popup combos, and
 * a text box paired with a button. Property only stores a name for callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Devart.DbForge.DbObjects
{
  public class ValidationStrategy
  {
    private BaseEdit _edit;
    /// <summary>
    /// Controls enabled and disabled together with the editor; in the text-and-button variant the
    /// button comes first.
    /// </summary>
    private IEnumerable<Control> _dependentControls;
    private string _property;
    private EventHandler<CancelEventArgs> _applyHandler;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValidationStrategy(BaseEdit edit, params Control[] dependentControls)
      : this(edit, (IEnumerable<Control>)dependentControls)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected ValidationStrategy(BaseEdit edit, IEnumerable<Control> dependentControls)
    {
      _edit = edit;
      _dependentControls = dependentControls;
      // Runs the overriding Subscribe before any derived constructor body, so an override can use
      // only the editor and field initializers, not state set in a derived constructor.
      Subscribe();
    }
    #endregion

    #region Properties
    public virtual object EditValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return Edit.EditValue;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        Edit.EditValue = value;
      }
    }

    public virtual bool Enabled
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _edit.Enabled;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _edit.Enabled = value;
        // Dependents copy the editor's resulting Enabled rather than the assigned value, and a
        // control's Enabled also reads false while a parent is disabled.
        foreach (var control in _dependentControls)
          control.Enabled = _edit.Enabled;
      }
    }

    public bool ReadOnly
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _edit.Properties.ReadOnly;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _edit.Properties.ReadOnly = value;
        // Only dependents that are DevExpress editors take ReadOnly; buttons and other plain
        // controls keep their state.
        foreach (var control in _dependentControls)
          if (control is BaseEdit)
            ((BaseEdit)control).Properties.ReadOnly = value;
      }
    }

    public string Property
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _property;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _property = value;
      }
    }

    protected BaseEdit Edit
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _edit;
      }
    }

    #endregion

    #region Events

    public event EventHandler<CancelEventArgs> Apply
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add {
        EventHandler<CancelEventArgs> previous;
        EventHandler<CancelEventArgs> current = _applyHandler;
        // Lock-free add: combine with the handler list just read and store it only if
        // _applyHandler is still that list, otherwise retry with the newer one.
        do
        {
          previous = current;
          EventHandler<CancelEventArgs> combined = (EventHandler<CancelEventArgs>)System.Delegate.Combine(previous, value);
          current = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref _applyHandler, combined, previous);
        }
        while (current != previous);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove {
        EventHandler<CancelEventArgs> previous;
        EventHandler<CancelEventArgs> current = _applyHandler;
        do
        {
          previous = current;
          // Uses the same compare-and-retry loop as add; removing a handler that was never added
          // leaves the list unchanged.
          EventHandler<CancelEventArgs> reduced = (EventHandler<CancelEventArgs>)System.Delegate.Remove(previous, value);
          current = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref _applyHandler, reduced, previous);
        }
        while (current != previous);
      }
    }

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetError(string errorText)
    {
      _edit.ErrorText = errorText;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Subscribe()
    {
      _edit.Properties.Validating += ControlValidating;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected bool RaiseApply()
    {
      // All handlers share one args object, so any handler setting Cancel makes the result true;
      // with no handlers the result is false.
      CancelEventArgs e = new CancelEventArgs();
      if (_applyHandler != null)
        _applyHandler(this, e);
      return e.Cancel;
    }

    #region Event handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ControlValidating(object sender, CancelEventArgs e)
    {
      // A true result keeps the editor's validation failed, so focus stays in it.
      e.Cancel = RaiseApply();
    }
    #endregion
  }

  public class CheckBoxValidationStrategy : ValidationStrategy
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CheckBoxValidationStrategy(CheckEdit edit, params Control[] dependentControls)
      : base(edit, dependentControls)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Subscribe()
    {
      // Replaces the base Validating trigger: a check box raises Apply on every value change, and
      // nothing can cancel it.
      Edit.EditValueChanged += Edit_EditValueChanged;
    }

    #region Event handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Edit_EditValueChanged(object sender, EventArgs e)
    {
      RaiseApply();
    }
    #endregion
  }

  public class SpinEditValidationStrategy : ValidationStrategy
  {
    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SpinEditValidationStrategy(SpinEdit edit, params Control[] dependentControls)
      : base(edit, dependentControls)
    {
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Subscribe()
    {
      // Keeps the Validating trigger and adds one on each value change, so a spin editor applies
      // both while spinning and on leaving; the value-change path ignores Cancel.
      base.Subscribe();
      ((SpinEdit)Edit).EditValueChanged += Edit_EditValueChanged;
    }

    #region Event handlers

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Edit_EditValueChanged(object sender, EventArgs e)
    {
      RaiseApply();
    }
    #endregion
  }

  public class ComboBoxValidationStrategy : ValidationStrategy
  {
    /// <summary>
    /// Set when the popup is about to close; the next value change raises Apply and clears it, so
    /// picking from the popup applies at once while typing waits for Validating.
    /// </summary>
    private bool _editValueChangedRaiseApply = false;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ComboBoxValidationStrategy(PopupBaseEdit edit, params Control[] dependentControls)
      : base(edit, dependentControls)
    {
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Subscribe()
    {
      base.Subscribe();
      var popupBaseEdit = (PopupBaseEdit)Edit;
      popupBaseEdit.QueryCloseUp += PopupBaseEdit_QueryCloseUp;
      popupBaseEdit.EditValueChanged += PopupBaseEdit_EditValueChanged;
    }

    #region Event handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    void PopupBaseEdit_EditValueChanged(object sender, EventArgs e)
    {
      if (_editValueChangedRaiseApply)
        RaiseApply();
      // Cleared after every change; if the popup closes with no change, the flag stays set and the
      // next change raises Apply, whatever caused it.
      _editValueChangedRaiseApply = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void PopupBaseEdit_QueryCloseUp(object sender, CancelEventArgs e)
    {
      _editValueChangedRaiseApply = true;
    }
    #endregion
  }

  public class TextAndButtonValidationStrategy : ValidationStrategy
  {
    /// <summary>
    /// Set by a button click; the next text change raises Apply once and clears the flag, so a
    /// value change after a click applies at once while typing waits for Validating.
    /// </summary>
    private bool _applyValidate = false;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TextAndButtonValidationStrategy(TextEdit textEdit, BaseButton button, params Control[] dependentControls)
      : base(textEdit, new Control[] { button }.Concat(dependentControls))
    {
      button.Click += Button_Click;
      Edit.EditValueChanged+=Edit_EditValueChanged;
    }
    #endregion

    #region Event handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Edit_EditValueChanged(object sender, EventArgs e)
    {
      if (_applyValidate)
      {
        _applyValidate = false;
        RaiseApply();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Button_Click(object sender, EventArgs e)
    {
      _applyValidate = true;
    }
    #endregion
  }
}
