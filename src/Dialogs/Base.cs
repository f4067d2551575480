/*
 * Common dialog header with ID, struct size and result; both enums here declare no members.
 */
namespace ProgDvbEngine.Dialogs
{
    public class Base
    {
        public EDialogID m_ID;
        public int m_StructSize;
        public EResult m_Result;
    }
    public enum EDialogID
    {
    }
    public enum EResult
    {
    }
}
