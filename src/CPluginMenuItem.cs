/*
 * Builds a tree of plugin menu items from the engine's native menu handle and sends clicks back as
 * WM_COMMAND messages carrying the item's m_ID. MenuClick raises Engine.m_ShowWindowCounter while
 * the message is handled, so IsEngineWindowsShow reports engine UI as shown during that time.
 */
namespace ProgDvbEngine
{
    public partial class CPluginMenuItem
    {
        public static string NoPluginsCaption = "No plugins";
        public string m_Capttion;
        public bool m_bChecked;
        public bool m_bDefault;
        public bool m_bSeparator;
        public bool m_bDisabled;
        public bool m_bGrayed;
        public int m_ID;
        public CPluginMenuItem[] m_SubItems;

        public static unsafe CPluginMenuItem GetPluginsMenuTree()
        {
            ProgDvb.HMENU__* hmenu = Module1.Engine_GetPluginsMenu();
            // When the engine has no native plugin menu, the result is null, not an empty item.
            if (hmenu == null)
                return null;

            var res = new CPluginMenuItem();
            res.FromHMenu(hmenu);
            return res;
        }
        public static void MenuClick(int id)
        {
            ++Engine.m_ShowWindowCounter;
            Module1.Engine_SendModuleMessage((uint)EDLLMsgs.WM_COMMAND, (ulong)id, 0);
            --Engine.m_ShowWindowCounter;
        }
    }
}
