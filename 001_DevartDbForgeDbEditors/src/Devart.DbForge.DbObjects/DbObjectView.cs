/*
 * Base control that owns a view model, creating one on the first read of ViewModel and routing its
 * PropertyChanged event to overridable hooks. Setting a different view model detaches the old one
 * and unbinds, then binds and subscribes the new one; unbinding reaches nested DbObjectView
 * controls and clears their view models too. Each view model made through CreateViewModel is
 * recorded and disposed with the control. Static helpers set images and tooltips on editor
 * buttons, and run validation actions that move focus to a control when they fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.Shell.Common;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace Devart.DbForge.DbObjects
{
	[System.ComponentModel.DesignerCategory("DbObjectView")]
	public class DbObjectView : ViewBase
	{
		private DbObjectViewModel _viewModel;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// View models made by CreateViewModel; all of them are disposed in Dispose, including ones
		/// that were later replaced.
		/// </summary>
		private List<DbObjectViewModel> toDispose = new List<DbObjectViewModel>();
		
		public DbObjectView()
		{
			InitializeComponent();
		}

		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DbObjectViewModel ViewModel
		{
			get
			{
				// On the first read a view model is created, subscribed and bound.
				if (_viewModel == null)
				{
					_viewModel = CreateViewModel();
					SubscribeEvents(true);
					InitializeBinding();
				}
				return _viewModel;
			}
			set
			{
				if (_viewModel == value)
					return;

				if (value != null)
				{
					// The check calls CreateViewModel, which makes and records one more view model
					// that stays until Dispose.
					Guard.CheckObjectType(CreateViewModel().GetType(), value);
				}
				// The old view model is detached before the field changes, since SubscribeEvents
				// works on the current _viewModel.
				if (_viewModel != null)
				{
					SubscribeEvents(false);
					RemoveBinding();
				}
				_viewModel = value;
				if (_viewModel != null)
				{
					InitializeBinding();
					SubscribeEvents(true);
				}					
			}
		}

		protected IDbObject DbObject
		{
			get
			{
				if (_viewModel == null)
					return null;
				return _viewModel.DbObject;
			}
		}

		public virtual void ValidateInput() {}

		/// <summary>
		/// Runs the action; on MessageException it focuses the given control, if there is one, and
		/// rethrows the same exception to the caller.
		/// </summary>
		public static void ValidateInput(Action action, Control control)
		{
			try
			{
				action();
			}
			catch (MessageException)
			{
				if (control != null)
					control.Focus();
				throw;
			}
		}

		protected DbObjectViewModel CreateViewModel()
		{
			DbObjectViewModel viewModel = CreateViewModelInstance();
			toDispose.Add(viewModel);
			return viewModel;
		}

		protected virtual DbObjectViewModel CreateViewModelInstance()
		{
			return new DbObjectViewModel();
		}

		protected virtual void OnDbObjectChanged()
		{
			RefreshBinding();
		}

		protected virtual void InitializeBinding()
		{ }

		/// <summary>
		/// Clears the data bindings of every descendant, not only direct children, and clears
		/// nested views' view models so they unbind as well.
		/// </summary>
		protected virtual void RemoveBinding()
		{
			foreach (Control childControl in GetControlHierarchy())
			{
				childControl.DataBindings.Clear();
				DbObjectView child = childControl as DbObjectView;
				if (child != null)
					child.ViewModel = null;
			}			
		}

		protected virtual void SubscribeEvents(bool subscribe)
		{
			if (subscribe)
				_viewModel.PropertyChanged += _viewModel_PropertyChanged;
			else
				_viewModel.PropertyChanged -= _viewModel_PropertyChanged;
		}

		/// <summary>
		/// True when the event's object is the edited object or is owned by it; false while nothing
		/// is bound.
		/// </summary>
		protected bool DefaultEventFilter(IDbObject dbObject)
		{
			if (DbObject == null)
				return false;
			return dbObject == DbObject || dbObject.OwnerObject == DbObject;
		}

		protected bool DefaultEventFilter(object sender, IDbObject dbObject)
		{
			// Ignores events this view raised itself.
			if (sender == this)
				return false;
			return DefaultEventFilter(dbObject);
		}

		protected bool SameReferenceEventFilter(IDbObject dbObject)
		{
			if (DbObject == null)
				return false;
			return dbObject == DbObject;
		}
		
		protected virtual void OnViewModelPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "DbObject")
				OnDbObjectChanged();
		}

		protected static EditorButton SetButtonImage(ButtonEdit edit, int imageId, EditorButton button = null)
		{
			// Without an explicit button, the edit must have exactly one Glyph button. If the
			// image service is missing or has no image for the id, the button is returned
			// unchanged.
			EditorButton targetButton = button ?? GetSingleButton(edit, ButtonPredefines.Glyph);
			if (Devart.Shell.ServiceManager.Images == null || Devart.Shell.ServiceManager.Images.GetImage(imageId) == null)
				return targetButton;
			targetButton.Image = Devart.Shell.ServiceManager.Images.GetImage(imageId, 14, 14);
			return targetButton;
		}

		protected static EditorButton SetButtonToolTip(EditorButton button, string toolTip)
		{
			// The shortcut is appended in parentheses, as "Tip (shortcut)", only when it is set
			// and its key is not zero.
			button.ToolTip = button.Shortcut == null || (int) button.Shortcut.Key == 0
				? toolTip
				: String.Format("{0} ({1})", toolTip, button.Shortcut);
			return button;
		}

		protected static EditorButton SetButtonToolTip(ButtonEdit edit, DevExpress.XtraEditors.Controls.ButtonPredefines kind, string toolTip)
		{
			return SetButtonToolTip(GetSingleButton(edit, kind), toolTip);
		}

		protected static EditorButton GetSingleButton(ButtonEdit edit, DevExpress.XtraEditors.Controls.ButtonPredefines kind)
		{
			Guard.ArgumentNotNull(edit, "edit");
			// Single throws when the edit has no button of this kind or more than one.
			return edit.Properties.Buttons.Cast<EditorButton>().Single(button => button.Kind == kind);
		}

		/// <summary>
		/// Rereads source values into every active binding under parent, or under the whole view by
		/// default, so the controls show the current DbObject.
		/// </summary>
		protected virtual void RefreshBinding(Control parent = null)
		{
			foreach (var childControl in GetControlHierarchy(parent))
			{
				foreach (var binding in childControl.DataBindings.Cast<Binding>().Where(binding => binding.IsBinding))
				{
					binding.ReadValue();
				}
			}
		}

		/// <summary>
		/// Depth-first, with each control listed before its children; parent itself is not
		/// included.
		/// </summary>
		private List<Control> GetControlHierarchy(Control parent = null)
		{
			parent = parent ?? this;
			List<Control> returnControls = new List<Control>();
			foreach (Control ctrl in parent.Controls)
			{
				returnControls.Add(ctrl);
				returnControls.AddRange(GetControlHierarchy(ctrl));
			}
			return returnControls;
		}

		void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			OnViewModelPropertyChanged(e);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The current view model is unsubscribed and unbound before the recorded view models
			// are disposed.
			if (_viewModel != null)
			{
				SubscribeEvents(false);
				RemoveBinding();
			}
			foreach (var viewModel in toDispose)
				viewModel.Dispose();
			toDispose.Clear();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DbObjectView";
			this.Size = new System.Drawing.Size(40, 40);
			this.ResumeLayout(false);

		}
	}
}
