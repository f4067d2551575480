/*
 * Reads a Win32 menu into a tree of CPluginMenuItem, one child per item in position order, and
 * recurses into each popup's submenu. The state bits from GetMenuState become the item's flag
 * fields.
 */
namespace ProgDvbEngine
{
    public partial class CPluginMenuItem
    {
        private const uint MF_GRAYED = 0x0001;
        private const uint MF_DISABLED = 0x0002;
        private const uint MF_CHECKED = 0x0008;
        private const uint MF_BYPOSITION = 0x0400;
        private const uint MF_SEPARATOR = 0x0800;
        private const uint MF_DEFAULT = 0x1000;

        /// <summary>
        /// Fills m_SubItems from the items of a Win32 menu; a popup item gets its own items as its
        /// m_SubItems.
        /// </summary>
        internal unsafe void FromHMenu(ProgDvb.HMENU__* hmenu)
        {
            int count = Module1.GetMenuItemCount(hmenu);
            m_SubItems = new CPluginMenuItem[count];
            // One 256-char stack buffer is reused for every caption at this level. The count that
            // GetMenuStringW returns is used as the string length, so an item with no text, such
            // as a separator, gets an empty caption.
            char* buf = stackalloc char[256];
            for (int i = 0; i < count; i++)
            {
                var item = new CPluginMenuItem();
                item.m_Capttion = new string(buf, 0, Module1.GetMenuStringW(hmenu, (uint)i, buf, 256, MF_BYPOSITION));
                item.m_ID = (int)Module1.GetMenuItemID(hmenu, i);
                uint state = Module1.GetMenuState(hmenu, (uint)i, MF_BYPOSITION);
                ProgDvb.HMENU__* sub = Module1.GetSubMenu(hmenu, i);
                // For a popup, the raw state also carries the submenu's item count. With 8 items
                // that count reads as 0x0800, the MF_SEPARATOR bit, so the flags below are only
                // read after the mask.
                if (sub != null)
                {
                    state &= 0xFF; // a popup item's item count stands in the high byte
                    item.FromHMenu(sub);
                }
                item.m_bChecked = (state & MF_CHECKED) != 0;
                item.m_bDefault = (state & MF_DEFAULT) != 0;
                item.m_bSeparator = (state & MF_SEPARATOR) != 0;
                item.m_bDisabled = (state & MF_DISABLED) != 0;
                item.m_bGrayed = (state & MF_GRAYED) != 0;
                m_SubItems[i] = item;
            }
        }
    }
}
