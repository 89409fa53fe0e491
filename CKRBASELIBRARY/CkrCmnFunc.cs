/*
 * Turns a processing-month count into display text by looking up its year-month in table KF05.
 * Each call opens its own DataConnection and closes it before returning. GetKeiriShoriYM hands its
 * month count to MakeShoriYmString and asks for the year-and-month form.
 */
using COMLIBRARY;
using System.Data.SqlClient;

namespace CKRBASELIBRARY
{
    /// <summary>
    /// 処理月の共通処理
    /// </summary>
    public static class CkrCmnFunc
    {
        /// <summary> 処理年月文字列の形式 </summary>
        public enum ENM_MAKESHORIYM_MODE
        {
            /// <summary> 年と月 (2024年4月) </summary>
            YMD,
            /// <summary> 月のみ (5月) </summary>
            Y
        }

        /// <summary>
        /// KF05 の年月から処理月数の表示文字列を作る。KF05 にない月数は空文字。
        /// </summary>
        public static string MakeShoriYmString(int ShoriMonth, ENM_MAKESHORIYM_MODE Mode)
        {
            DataConnection db = new DataConnection(CKRConnectionInfo.ConnectionStringKei);

            try
            {
                db.Open();

                // The month count is passed as a SQL parameter, so it is never pasted into the
                // query text.
                using (SqlDataReader SR = db.ExecuteReader("SELECT 年月 FROM KF05 WHERE 処理月数 = @ShoriMonth", new SqlParameter("@ShoriMonth", ShoriMonth)))
                {
                    if (!SR.Read())
                    {
                        return "";
                    }

                    // A DBNull 年月 reads as 0 here, which gives "0年0月" or "0月".
                    int Ym = CkrFunc.CnvCInt(SR["年月"]);
                    string Month = (Ym % 100).ToString() + "月";
                    // Example: 202404 gives 2024 from /100 and 4 from %100, so YMD returns
                    // "2024年4月" and Y returns "4月".
                    return Mode == ENM_MAKESHORIYM_MODE.YMD ? (Ym / 100).ToString() + "年" + Month : Month;
                }
            }
            finally
            {
                // This runs after the reader has been disposed, including on the early empty
                // return and when a read throws.
                db.Close();
            }
        }

        /// <summary>
        /// 経理の処理月数の年月表示文字列を返す。年度初めモードでない経理の月数はそのまま使う。
        /// </summary>
        public static string GetKeiriShoriYM(bool IsYearBeginMode, CkrDefinition.ENM_SHORIYM_CTRLMODE CtrlMode, ref int ShoriMonth)
        {
            return MakeShoriYmString(ShoriMonth, ENM_MAKESHORIYM_MODE.YMD);
        }
    }
}
