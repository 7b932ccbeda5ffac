/*
 * Registers a single option, "UseCreateOrReplace", in this option group, with a default value of
 * false.
 */
using System.Windows.Forms;
using Devart.Shell.Common.OptionGroup;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Devart.DbForge
{
    internal sealed class ObjectEditorDdlOptionGroup : SimpleOptionGroup
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectEditorDdlOptionGroup() {
            this.AddOption("UseCreateOrReplace", false);
        }
    }
}
