namespace CKRBASELIBRARY
{
    /// <summary>
    /// 接続情報。呼出し元のプログラムが設定する。
    /// </summary>
    public static class CKRConnectionInfo
    {
        /// <summary> 経理データベースの接続文字列 </summary>
        public static string ConnectionStringKei { get; set; }
    }
}
