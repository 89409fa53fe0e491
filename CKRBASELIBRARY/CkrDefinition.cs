/*
 * Holds the control-mode enum that GetKeiriShoriYM takes.
 */
namespace CKRBASELIBRARY
{
    public static class CkrDefinition
    {
        /// <summary> 処理年月の制御モード </summary>
        public enum ENM_SHORIYM_CTRLMODE
        {
            KEIRI
        }
    }
}
