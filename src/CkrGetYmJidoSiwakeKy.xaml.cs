/*
 * Shows a modal list of processing months, one per KF05 row, and hands the chosen month back
 * through the public Is properties. The constructor builds the rows from a query and binds them to
 * the grid. If the query returns no rows, it reports failure and closes the dialog as cancelled
 * once the window loads. After the window first renders, the row whose processing month matches
 * the constructor argument becomes active. OK or a double-click copies the active row into the Is
 * properties and sets DialogResult true, while Cancel sets it false.
 */
using CKRBASELIBRARY;
using CKRCOMCONTROL;
using COMLIBRARY;
using Infragistics.Windows.DataPresenter;
using Microsoft.VisualBasic;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Text;
using System.Windows;

namespace CKRGETYM
{
    /// <summary>
    /// 【自動仕訳確定処理】
    /// 確定対象年月選択
    /// </summary>
    public partial class CkrGetYmJidoSiwakeKy : Window
    {
        #region グリッド表示用クラス

        /// <summary>
        /// One grid row per KF05 record, with int properties for the raw values and *Dsp strings
        /// for the formatted text. SetGridDataValue and SelectRecord read cells by these property
        /// names, so renaming a property breaks those lookups.
        /// </summary>
        private class GridDataItems : System.ComponentModel.INotifyPropertyChanged
        {
            public GridDataItems()
            {

            }

            private string _Period = "";
            public string Period
            {
                get { return this._Period; }
                set { this._Period = value; }
            }

            private string _YmDsp = "";
            public string YmDsp
            {
                get { return this._YmDsp; }
                set { this._YmDsp = value; }
            }

            private string _FirstDayDsp = "";
            public string FirstDayDsp
            {
                get { return this._FirstDayDsp; }
                set { this._FirstDayDsp = value; }
            }

            private string _LastDayDsp = "";
            public string LastDayDsp
            {
                get { return this._LastDayDsp; }
                set { this._LastDayDsp = value; }
            }

            private string _JidoSiwakeDsp = "";
            public string JidoSiwakeDsp
            {
                get { return this._JidoSiwakeDsp; }
                set { this._JidoSiwakeDsp = value; }
            }

            private int _ShoriMonth = 0;
            public int ShoriMonth
            {
                get { return this._ShoriMonth; }
                set { this._ShoriMonth = value; }
            }

            private int _Ym = 0;
            public int Ym
            {
                get { return this._Ym; }
                set { this._Ym = value; }
            }

            private int _FirstDay = 0;
            public int FirstDay
            {
                get { return this._FirstDay; }
                set { this._FirstDay = value; }
            }

            private int _LastDay = 0;
            public int LastDay
            {
                get { return this._LastDay; }
                set { this._LastDay = value; }
            }

            private int _JidoSiwake = 0;
            public int JidoSiwake
            {
                get { return _JidoSiwake; }
                set { _JidoSiwake = value; }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }
        #endregion

        /// <summary>
        /// The public Is properties are the dialog's result, which callers read after ShowDialog
        /// returns true; IsShoriMonth also carries the month to preselect.
        /// </summary>
        private int _IsShoriMonth = 0;
        /// <summary> 処理月数  </summary>
        public int IsShoriMonth { get => _IsShoriMonth; set => _IsShoriMonth = value; }

        private int _IsYm = 0;
        /// <summary> 年月 </summary>
        public int IsYm { get => _IsYm; set => _IsYm = value; }

        private int _IsFirstDay = 0;
        /// <summary> 期間FROM </summary>
        public int IsFirstDay { get => _IsFirstDay; set => _IsFirstDay = value; }

        private int _IsLastDay = 0;
        /// <summary> 期間TO </summary>
        public int IsLastDay { get => _IsLastDay; set => _IsLastDay = value; }

        /// <summary>
        /// The display strings stay null until a row is chosen through SetGridDataValue.
        /// </summary>
        private string _IsDspYm;
        /// <summary> 表示用 年月 </summary>
        public string IsDspYm { get => _IsDspYm; set => _IsDspYm = value; }

        private string _IsDspFirstDay;
        /// <summary> 表示用 期間FROM </summary>
        public string IsDspFirstDay { get => _IsDspFirstDay; set => _IsDspFirstDay = value; }

        private string _IsDspLastDay;
        /// <summary> 表示用 期間TO </summary>
        public string IsDspLastDay { get => _IsDspLastDay; set => _IsDspLastDay = value; }

        private string _IsJidoSiwakeDsp;
        /// <summary> 表示用 自動仕訳件数 </summary>
        public string IsJidoSiwakeDsp { get => _IsJidoSiwakeDsp; set => _IsJidoSiwakeDsp = value; }

        public CkrGetYmJidoSiwakeKy(int ShoriMonth)
        {
            // ContentRendered fires after the first render, when the grid already has its records,
            // so SelectRecord can find and activate one there.
            ContentRendered += CkrGetYm_ContentRendered;

            InitializeComponent();

            try
            {
                if (SetDataBinding() == false)
                {
                    CkrMessage.ShowInfomation("初期処理に失敗しました。");

                    // DialogResult may be set only once ShowDialog shows the window, so the dialog
                    // closes as cancelled when it is loaded.
                    Loaded += (sender, e) => DialogResult = false;
                }

                // This is set after SetDataBinding, which does not use it, and before
                // ContentRendered, which does. If SetDataBinding throws, it stays 0, the error is
                // shown, and the dialog stays open.
                IsShoriMonth = ShoriMonth;

            }
            catch (Exception ex)
            {
                CkrMessage.ShowErrorMessage(ex, "");
            }
        }

        #region イベント処理
        private void CkrGetYm_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                // Runs after the constructor has stored IsShoriMonth, so the matching row can be
                // preselected.
                SelectRecord();
            }
            catch (Exception ex)
            {
                CkrMessage.ShowErrorMessage(ex, "");
            }
        }

        /// <summary>
        ///  OKボタン押下イベント
        /// </summary>
        private void ckrSelectDialogButton_OnOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SetGridDataValue();
            }
            catch (Exception ex)
            {
                CkrMessage.ShowErrorMessage(ex, "");
            }
        }

        /// <summary>
        ///  グリッドダブルクリックイベント
        /// </summary>
        private void xdgdDialog_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Chooses the active row as the OK button does.
                SetGridDataValue();
            }
            catch (Exception ex)
            {
                CkrMessage.ShowErrorMessage(ex, "");
            }
        }

        /// <summary>
        ///  キャンセルボタン押下イベント
        /// </summary>
        private void ckrSelectDialogButton_OnCancelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Is properties keep whatever values they held, including the month passed to
                // the constructor.
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                CkrMessage.ShowErrorMessage(ex, "");
            }
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// アクティブレコードから値を取得
        /// </summary>
        private void SetGridDataValue()
        {
            // With no active row the cast yields null, and the dialog closes as cancelled.
            DataRecord DR = (DataRecord)this.xdgdDialog.ActiveRecord;

            if (!Information.IsNothing(DR))
            {
                //抽出した個々都のデータを取得する
                IsShoriMonth = CkrFunc.CnvCInt(DR.Cells["ShoriMonth"].Value);
                // Ym, FirstDay and LastDay are passed on as the raw integers loaded from KF05, not
                // as the formatted grid text.
                IsYm = CkrFunc.CnvCInt(DR.Cells["Ym"].Value);
                IsFirstDay = CkrFunc.CnvCInt(DR.Cells["FirstDay"].Value);
                IsLastDay = CkrFunc.CnvCInt(DR.Cells["LastDay"].Value);
                IsDspFirstDay = CkrFunc.CnvCStr(DR.Cells["FirstDayDsp"].Value);
                IsDspLastDay = CkrFunc.CnvCStr(DR.Cells["LastDayDsp"].Value);

                // IsDspYm is computed from the processing month by GetKeiriShoriYM in KEIRI mode
                // with year-begin mode off, not copied from the grid's YmDsp column.
                bool IsYearBeginMode = false;
                var enmShoriymCtrlMode = CkrDefinition.ENM_SHORIYM_CTRLMODE.KEIRI;
                // The month goes through a local because the call takes it by ref; whatever value
                // the call leaves there is written back to IsShoriMonth.
                int ShoriMonth = IsShoriMonth;
                IsDspYm = CkrCmnFunc.GetKeiriShoriYM(IsYearBeginMode, enmShoriymCtrlMode, ref ShoriMonth);
                IsShoriMonth = ShoriMonth;
                // The "済" marker is returned as text.
                IsJidoSiwakeDsp = CkrFunc.CnvCStr(DR.Cells["JidoSiwakeDsp"].Value);

                // Setting DialogResult closes the dialog and becomes ShowDialog's return value.
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// DataBinding
        /// </summary>
        private bool SetDataBinding()
        {
            StringBuilder sb = new StringBuilder();
            DataConnection db;
            ObservableCollection<GridDataItems> GridDataSource = new ObservableCollection<GridDataItems>();

            //ConnectionInstanceの作成
            db = new DataConnection(CKRConnectionInfo.ConnectionStringKei);

            sb.AppendLine("SELECT");
            sb.AppendLine("処理月数");
            sb.AppendLine(",年月");
            sb.AppendLine(",処理日範囲月初");
            sb.AppendLine(",処理日範囲月末");
            // A correlated subquery counts KF76 rows with データ区分 10 for this row's 処理月数.
            // COUNT(伝票No) skips rows whose 伝票No is null, and a month with no matches gives 0.
            sb.AppendLine(",(SELECT COUNT(伝票No) AS 件数 FROM KF76 WHERE データ区分 = 10 AND 月数  = KF05.処理月数) AS 件数");
            sb.AppendLine("FROM KF05");
            sb.AppendLine("ORDER BY 処理月数");

            try
            {
                db.Open();

                using (SqlDataReader SR = db.ExecuteReader(sb.ToString()))
                {
                    // An empty result returns false without assigning a data source. The using
                    // block disposes the reader and the finally block closes the connection.
                    if (SR.HasRows)
                    {
                        while (SR.Read())
                        {
                            GridDataItems DataSourceItems = new GridDataItems
                            {
                                ShoriMonth = CkrFunc.CnvCInt(SR["処理月数"]),
                                Ym = CkrFunc.CnvCInt(SR["年月"]),
                                FirstDay = CkrFunc.CnvCInt(SR["処理日範囲月初"]),
                                LastDay = CkrFunc.CnvCInt(SR["処理日範囲月末"]),
                                JidoSiwake = CkrFunc.CnvCInt(SR["件数"])
                            };

                            // Month 1 is labelled 当期 and month 16 翌期, while every other month gets
                            // a blank label.
                            switch (DataSourceItems.ShoriMonth)
                            {
                                case 1:
                                    DataSourceItems.Period = "当期";
                                    break;
                                case 16:
                                    DataSourceItems.Period = "翌期";
                                    break;
                                default:
                                    DataSourceItems.Period = string.Empty;
                                    break;
                            }

                            // Appending "01" turns the yyyyMM value into the first day of that
                            // month so that its Month can be tested.
                            var dt = CkrFunc.CnvDateToStr(DataSourceItems.Ym.ToString() + "01", "yyyyMMdd");
                            // Months 1 and 16, and any month whose month part is 01, use the YMD
                            // mode of MakeShoriYmString, while all other months use the Y mode.
                            if (DataSourceItems.ShoriMonth == 1 || DataSourceItems.ShoriMonth == 16 || dt.Month == 1)
                            {
                                DataSourceItems.YmDsp = CkrCmnFunc.MakeShoriYmString(DataSourceItems.ShoriMonth, CkrCmnFunc.ENM_MAKESHORIYM_MODE.YMD);
                            }
                            else
                            {
                                DataSourceItems.YmDsp = CkrCmnFunc.MakeShoriYmString(DataSourceItems.ShoriMonth, CkrCmnFunc.ENM_MAKESHORIYM_MODE.Y);
                            }

                            dt = CkrFunc.CnvDateToStr(DataSourceItems.FirstDay.ToString(), "yyyyMMdd");
                            // FirstDay and LastDay are yyyyMMdd integers shown as "M/d" without
                            // leading zeros, so a value ending in 0405 displays as 4/5.
                            DataSourceItems.FirstDayDsp = dt.ToString("M/d");
                            dt = CkrFunc.CnvDateToStr(DataSourceItems.LastDay.ToString(), "yyyyMMdd");
                            DataSourceItems.LastDayDsp = dt.ToString("M/d");
                            // Any nonzero count shows "済" and zero shows an empty cell, so the
                            // grid marks months that already have entries in KF76 with データ区分 10.
                            if (DataSourceItems.JidoSiwake == 0)
                            {
                                DataSourceItems.JidoSiwakeDsp = "";
                            }
                            else
                            {
                                DataSourceItems.JidoSiwakeDsp = "済";
                            }

                            GridDataSource.Add(DataSourceItems);
                        }
                        // The collection is bound only after every row has been read.
                        this.xdgdDialog.DataSource = GridDataSource;
                    }
                    else
                    {
                        // Returning here still disposes the reader and closes the connection, and
                        // the constructor then shows the failure message.
                        return false;
                    }
                }
            }
            finally
            {
                db.Close();
            }

            return true;
        }

        /// <summary>
        ///  該当行にレコードを移動させる
        /// </summary>
        private void SelectRecord()
        {
            // A month of 0 or less skips the search and shows the first record.
            if (IsShoriMonth > 0)
            {
                var DataFlg = false;

                for (int i = 0; i <= this.xdgdDialog.Records.Count - 1; i++)
                {
                    // Cells are compared after CnvCInt, so the stored cell value is matched as an
                    // int against IsShoriMonth.
                    if (CkrFunc.CnvCInt(((DataRecord)this.xdgdDialog.Records[i]).Cells["ShoriMonth"].Value).Equals(this.IsShoriMonth))
                    {
                        this.xdgdDialog.ActiveRecord = this.xdgdDialog.Records[i];
                        this.xdgdDialog.Records[i].IsActive = true;
                        // Scrolling to the last record first means the next call reaches the
                        // active row by scrolling back up to it.
                        this.xdgdDialog.BringRecordIntoView(this.xdgdDialog.Records[this.xdgdDialog.Records.Count - 1]);
                        this.xdgdDialog.BringRecordIntoView(this.xdgdDialog.ActiveRecord);
                        DataFlg = true;
                        break;
                    }
                }
                if (DataFlg == false)
                {
                    // When no row has the requested month, the grid falls back to the first
                    // record, the same as when no month was given.
                    this.xdgdDialog.ExecuteCommand(DataPresenterCommands.RecordFirstDisplayed);
                }
            }
            else
            {
                this.xdgdDialog.ExecuteCommand(DataPresenterCommands.RecordFirstDisplayed);
            }
        }

        #endregion
    }
}
