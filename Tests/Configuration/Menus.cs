/*
 * Looks up tool-strip items by name anywhere in a control tree. Strips walks child controls
 * recursively and then the owner's context menu; All walks each strip's items, nested drop-down
 * items included. Item returns the first match in that order, and Click relies on Item, so a
 * missing name throws InvalidOperationException rather than giving null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Configuration
{
    /// <summary>
    /// The menu items and tool buttons of a window by their names, as a user finds them in its
    /// menus and tool strips.
    /// </summary>
    public static class Menus
    {
        public static ToolStripItem Item(Control owner, string name)
        {
            // The first match wins when two items share a name; strips come depth-first, and each
            // control's context menu comes after its children's strips.
            ToolStripItem item = Strips(owner).SelectMany(s => All(s.Items)).FirstOrDefault(i => i.Name == name);
            if (item == null)
                throw new InvalidOperationException(owner.GetType().Name + " has no menu item " + name);
            return item;
        }

        public static void Click(Control owner, string name)
        {
            Item(owner, name).PerformClick();
        }

        private static IEnumerable<ToolStrip> Strips(Control owner)
        {
            foreach (Control control in owner.Controls)
            {
                if (control is ToolStrip)
                    yield return (ToolStrip)control;
                // The recursion reaches strips inside container controls, such as the panels of a
                // ToolStripContainer.
                foreach (ToolStrip strip in Strips(control))
                    yield return strip;
            }
            if (owner.ContextMenuStrip != null)
                yield return owner.ContextMenuStrip;
        }

        private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                // Only drop-down items have children, so plain buttons end the descent.
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    foreach (ToolStripItem child in All(dropDown.DropDownItems))
                        yield return child;
            }
        }
    }
}
