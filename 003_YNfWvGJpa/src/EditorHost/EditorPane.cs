/*
 * Provides the two factory overrides CoreEditorBase uses. The host control is a WPF ElementHost
 * subclass, and the editor implementation is a PaneEditorImplementation built from the same DTE
 * instance and package id. The host's IsInputChar returns true for every character, so keys reach
 * the hosted editor instead of being handled as dialog characters.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Devart.DbForge.Interfaces;
using Devart.DbForge.Integration;
using Devart.DbForge.Utils;

using EditorImplementation;
using EnvDTE80;
using Microsoft.VisualStudio.TextManager.Interop;

namespace EditorHost
{
    internal class EditorPane : CoreEditorBase
    {
        public EditorPane(global::EnvDTE80.DTE2 dteInstance, Guid packageId) : base(dteInstance, packageId)
        {
        }

        protected override Control CreateHostControl()
        {
            return new InputHostElement();
        }

        protected override CoreEditorImplementation CreateEditorImplementation(Control hostControl, global::EnvDTE80.DTE2 dteInstance, Guid packageId)
        {
            // PaneEditorImplementation casts hostControl to ElementHost, so CreateHostControl must
            // keep returning an ElementHost.
            return new PaneEditorImplementation(hostControl, dteInstance, packageId);
        }

        class InputHostElement : ElementHost
        {
            protected override bool IsInputChar(char charCode)
            {
                return true;
            }
        }
    }
}
