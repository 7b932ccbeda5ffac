/*
 * Implements the command bar and popup service interfaces with members that have no effect. Adding
 * bars and controls, showing a popup, updating controls, loading and unloading all return at once
 * without reading their arguments. Both indexers return null. The collection members throw
 * NotSupportedException, so callers can look up bars and get null but cannot count, copy or
 * enumerate this service.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

using Devart.DbForge.Interfaces;
using Devart.DbForge.Utils;
using Devart.DbForge.Integration;

using Devart.Shell;

namespace CommandBarAddin
{
    /// <summary>
    /// Provides access to the command and toolbar functions.
    /// </summary>
    internal sealed class CommandBarPopupService : AddinPopupServiceBase, ICommandBarService, IPopupService
    {
        private Dictionary<Type, IPopupProvider> popups = new Dictionary<Type, IPopupProvider>();

        public void AddBarComboBox(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, int width, bool canResize)
        {
        }

        public void AddBarControl(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, CommandBarItemFlags flags)
        {
        }

        public void AddBarControl(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, string tipText)
        {
        }

        public void AddCommandBar(CommandBarType type, string cmdBarName, string barNameKey, string barCaption, int position, bool isVisible, string barTooltip, string iconResource, Guid iconAssembly)
        {
        }

        /// <summary>
        /// Location and command target are ignored; no popup is shown for any bar name.
        /// </summary>
        public void ShowPopup(string barName, Point location, ICommandTarget commandTarget)
        {
        }

        public void UpdateControls()
        {
        }

        /// <summary>
        /// Every name gives null, so a caller that looks up a bar must handle null rather than
        /// expect an ICommandBar.
        /// </summary>
        public ICommandBar this[string name]
        {
            get { return null; }
        }

        /// <summary>
        /// Any index gives null, including negative or large values; there is no range check
        /// because nothing is stored.
        /// </summary>
        public ICommandBar this[int index]
        {
            get { return null; }
        }

        public void Load()
        {
        }

        public void Unload()
        {
        }

        /// <summary>
        /// The collection-style members throw instead of acting like an empty collection, so
        /// enumerating or counting this service fails rather than yielding zero items.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException(); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }
    }
}
