/*
 * Saves and restores which tool windows are visible, with one registry subkey per window under the
 * key from GetKey. RememberVisibleWindows must run before SaveLayout, because SaveLayout writes
 * Visible as True only for ids already gathered in visibleWindows. RestoreLayout walks the stored
 * subkeys through ProcessRegistryKeys and passes each id and key to RestoreWindow.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.DbForge.Integration.Services;
using Devart.Shell.Common;
using Microsoft.Win32;

namespace App.Layout
{
    internal sealed partial class LayoutWindowService : PackageWindowService, ILayoutStorage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RememberVisibleWindows()
        {
            // Windows whose Window is null or hidden are skipped, so their ids are never added.
            foreach (PackageWindowService.ToolWindowHolder toolWindowHolder in this.toolWindows)
            {
                if (toolWindowHolder.Window != null && toolWindowHolder.Window.Visible)
                {
                    this.visibleWindows.Add(toolWindowHolder.Id);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestoreLayout()
        {
            this.ProcessRegistryKeys(this.GetKey(), new Action<Guid, RegistryKey>(this.RestoreWindow));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveLayout()
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = this.GetKey();
                foreach (PackageWindowService.ToolWindowHolder toolWindowHolder in this.toolWindows)
                {
                    if (toolWindowHolder.Window != null)
                    {
                        // The "B" format writes the id in braces, and each window's subkey is
                        // named this way.
                        string name = toolWindowHolder.Id.ToString("B");
                        RegistryKey windowKey = null;
                        try
                        {
                            // Opens the subkey writable and creates it when missing, so saving
                            // works on a first run and on later ones.
                            windowKey = registryKey.OpenSubKey(name, true);
                            if (windowKey == null)
                            {
                                windowKey = registryKey.CreateSubKey(name);
                            }
                            // A bool passed to SetValue is stored as a string, "True" or "False",
                            // which is the form RestoreWindow reads back with bool.Parse.
                            windowKey.SetValue("Visible", this.visibleWindows.Contains(toolWindowHolder.Id));
                        }
                        finally
                        {
                            if (windowKey != null)
                            {
                                windowKey.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while saving is traced and swallowed, and the finally blocks still
                // close whatever keys were opened.
                Tracer.WriteException(ex);
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreWindow(Guid windowId, RegistryKey key)
        {
            // A missing Visible value defaults to "False", and a stored value that is not a
            // boolean string makes bool.Parse throw here.
            if (bool.Parse((string)key.GetValue("Visible", "False")))
            {
                VsToolWindow vsToolWindow = this.FindToolWindowInternal(windowId);
                if (vsToolWindow != null)
                {
                    // Restoring only shows windows; a window saved as False is left in its current
                    // state.
                    vsToolWindow.Visible = true;
                }
            }
        }
    }
}
