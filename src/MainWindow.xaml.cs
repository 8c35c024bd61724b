/*
 * Drives the main window, which generates OpenSCAD code from the entered text in the chosen font
 * and saves it to a .scad file. Window_Loaded restores the last inputs from application settings,
 * fills the font picker and then hooks its selection callback so that the text box shows the
 * chosen font. OnClosed writes the same values back and saves them. btnCreate_Click expands each
 * numeric field into one value per character with GetDoubleArray and passes them to
 * PolygonPathCollection, whose text goes to the output box. That output can be copied, cleared or
 * written to the chosen file, which can then be opened through Process.Start.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ScadFont
{
    /// <summary>
    /// MainWindow.xaml に対する相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 定数
        /// <summary>
        /// Fallbacks for each per-character value when its text box is empty or an entry in it does
        /// not parse, as applied in GetDoubleArray.
        /// </summary>
        private const double m_cnSize = 20.0;      // サイズ
        private const double m_cnRes = 0.5;      // 解像度
        private const double m_cnXOffset = 0.0;    // 文字間オフセットX
        private const double m_cnYOffset = 0.0;    // 文字間オフセットY
        private const double m_cnZOffset = 0.0;    // 文字間オフセットZ
        private const double m_cnHeight = 10.0;     // 立体の厚さ
        #endregion

        #region コンストラクタ
        /// <summary>
        /// xaml によって自動生成されたコンストラクタ
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // ウィンドウサイズ、位置を復元
            if (Properties.Settings.Default.MainWindowPosition.X < 0
            || Properties.Settings.Default.MainWindowPosition.Y < 0)
            {   // 設定ファイルは読み込む前はウィンドウの位置がマイナスになっているので画面中央に表示
                this.Width = MinWidth;
                this.Height = MinHeight;
                // For example, a window 600 wide on a screen 1920 wide gets Left (1920 - 600) / 2
                // = 660.
                Left = (SystemParameters.PrimaryScreenWidth - Width) / 2;
                Top = (SystemParameters.PrimaryScreenHeight - Height) / 2;
            }
            else
            {
                this.Width = Properties.Settings.Default.MainWindowSize.Width;
                this.Height = Properties.Settings.Default.MainWindowSize.Height;
                Left = Properties.Settings.Default.MainWindowPosition.X;
                Top = Properties.Settings.Default.MainWindowPosition.Y;
            }
            // The state is restored after the bounds, so a maximized window still has the saved
            // normal size to return to.
            this.WindowState = Properties.Settings.Default.MainWindowState;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 直近の入力値をデシリアライズ
            this.txtSize.Text = Properties.Settings.Default.T_Size;
            this.txtRes.Text = Properties.Settings.Default.T_Res;
            this.txtHeight.Text = Properties.Settings.Default.T_Height;
            this.txtText.Text = Properties.Settings.Default.T_Text;
            string strFileName = Properties.Settings.Default.T_FileName;
            // With no saved name, this picks the first unused name on the desktop: Noname.scad,
            // then Noname1.scad, Noname2.scad and so on. For i = 0 the format ignores the number
            // argument.
            if (strFileName.Length == 0)
            {
                int i = 0;
                while (true)
                {
                    strFileName = String.Format((i == 0 ? @"{0}\Noname.scad" : @"{0}\Noname{1}.scad"), Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), i);
                    if (!File.Exists(strFileName)) break;
                    i++;
                }
            }
            this.txtFileName.Text = strFileName;
            this.txtModuleName.Text = Properties.Settings.Default.T_ModuleName;
            this.chkModuleName.IsChecked = Properties.Settings.Default.T_IsModuleName;
            this.chkCenter.IsChecked = Properties.Settings.Default.T_IsCenter;
            // Must come before GetFontSelect, because this setter fills the font list in which
            // GetFontSelect looks up the saved name.
            fontSelectBox1.IsCurrentCultureOnly = Properties.Settings.Default.T_IsJapaneseOnly;
            fontSelectBox1.SelectedFont = fontSelectBox1.GetFontSelect(
                                                        Properties.Settings.Default.T_FontFamilyName,
                                                        Properties.Settings.Default.T_FontStyle,
                                                        Properties.Settings.Default.T_FontWeight,
                                                        Properties.Settings.Default.T_FontStretch);

            this.txtXOffset.Text = Properties.Settings.Default.T_CharXOffset;
            this.txtYOffset.Text = Properties.Settings.Default.T_CharYOffset;
            this.txtZOffset.Text = Properties.Settings.Default.T_CharZOffset;
            this.cmbFormat.Text = Properties.Settings.Default.T_DoubleFormat;

            // フォント一覧箱で変更があった場合、表示しているテキストブロックに反映するデリゲートを登録
            fontSelectBox1.OnSelectionChanged =
                () =>
                {
                    // This delegate is assigned only after the list rebuild and the restored
                    // selection above, so those did not run it. Each later selection copies the
                    // family, stretch, style and weight to the text box.
                    FontSelect fs = fontSelectBox1.SelectedFont;
                    if (fs.FontFamily != null)
                    {
                        // A new FontFamily is built from the Source name instead of reusing the
                        // wrapped object.
                        this.txtText.FontFamily = new System.Windows.Media.FontFamily(fs.FontFamily.OrgnName);
                        this.txtText.FontStretch = fs.FontStretch;
                        this.txtText.FontStyle = fs.FontStyle;
                        this.txtText.FontWeight = fs.FontWeight;
                    }
                };
        }
        #endregion
        #region イベント処理
        /// <summary>
        /// ウィンドウを閉じた時のイベント処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // フォーム表示を現在値保存
            Properties.Settings.Default.T_Size = this.txtSize.Text;
            Properties.Settings.Default.T_Res = this.txtRes.Text;
            Properties.Settings.Default.T_Height = this.txtHeight.Text;
            Properties.Settings.Default.T_Text = this.txtText.Text;
            Properties.Settings.Default.T_FileName = this.txtFileName.Text;
            Properties.Settings.Default.T_ModuleName = this.txtModuleName.Text;
            Properties.Settings.Default.T_IsModuleName = this.chkModuleName.IsChecked ?? false;
            Properties.Settings.Default.T_IsCenter = this.chkCenter.IsChecked ?? false;
            Properties.Settings.Default.T_IsJapaneseOnly = this.fontSelectBox1.IsCurrentCultureOnly;
            // Bounds are stored only in the normal state, so closing while maximized or minimized
            // keeps the last normal size and position for the next start.
            if (this.WindowState == WindowState.Normal)
            {   // 通常時保存
                Properties.Settings.Default.MainWindowSize = new Size(Width, Height);
                Properties.Settings.Default.MainWindowPosition = new Point(Left, Top);
            }
            // 状態は必ず保存
            Properties.Settings.Default.MainWindowState = WindowState;
            var fs = fontSelectBox1.SelectedFont;
            // Stores the Source name, which the next start matches against the rebuilt list in
            // GetFontSelect.
            Properties.Settings.Default.T_FontFamilyName = fs.FontFamily.OrgnName;
            Properties.Settings.Default.T_FontStyle = fs.FontStyle;
            Properties.Settings.Default.T_FontWeight = fs.FontWeight;
            Properties.Settings.Default.T_FontStretch = fs.FontStretch;
            Properties.Settings.Default.T_CharXOffset = this.txtXOffset.Text;
            Properties.Settings.Default.T_CharYOffset = this.txtYOffset.Text;
            Properties.Settings.Default.T_CharZOffset = this.txtZOffset.Text;
            Properties.Settings.Default.T_DoubleFormat = this.cmbFormat.Text;
            Properties.Settings.Default.Save();
            // notify parent class 
            base.OnClosed(e);
        }
        /// <summary>
        /// 文言decimal変換（エラーでも例外を発生させない）
        /// </summary>
        /// <param name="strD"></param>
        /// <param name="dDefault"></param>
        /// <returns></returns>
        private decimal TryParseDecimal(string strD, decimal dDefault)
        {
            // Parses with the current culture and returns the given default instead of throwing.
            if (!decimal.TryParse(strD, out decimal d)) return dDefault;
            return d;
        }
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(this.txtPolygon.Text);
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this.txtPolygon.Clear();
        }
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            string s = this.txtText.Text;
            // An empty text box falls back to a sample word, so the generator always gets at least
            // one character.
            if (s.Length == 0)
            {
                s = @"OpenSCAD";
            }

            // One value per UTF-16 character of the text; every array built below has this length.
            int n = s.Length;
            FontSelect fs = fontSelectBox1.DataContext as FontSelect;

            string dformat = this.cmbFormat.Text;
            // The output number format comes straight from the combo box text, and the center flag
            // comes from the checkbox.
            var pc = new PolygonPathCollection(fs, dformat, this.chkCenter.IsChecked ?? false);
            if (this.chkModuleName.IsChecked ?? false)
            {
                // With a module name, the output is the result of the size-and-resolution
                // overload, then "module NAME() {", then the full-parameter result, a closing
                // brace and a call NAME();, so the module is used at once. Doubled braces in the
                // format strings produce literal braces.
                if (this.txtModuleName.Text.Length > 0)
                {   // モジュール名が指定されたら、既存の変換ポリゴンにモジュール表示を付加
                    this.txtPolygon.Text =
                            pc.CreatePolygon(s, this.txtModuleName.Text
                                , this.GetDoubleArray(this.txtSize.Text, n, m_cnSize)
                                , this.GetDoubleArray(this.txtRes.Text, n, m_cnRes))
                        + string.Format(@"module {0}() {{" + "\r\n", this.txtModuleName.Text)
                        + pc.CreatePolygon(s, this.txtModuleName.Text
                                , this.GetDoubleArray(this.txtSize.Text, n, m_cnSize)
                                , this.GetDoubleArray(this.txtRes.Text, n, m_cnRes)
                                , this.GetDoubleArray(this.txtXOffset.Text, n, m_cnXOffset)
                                , this.GetDoubleArray(this.txtYOffset.Text, n, m_cnYOffset)
                                , this.GetDoubleArray(this.txtZOffset.Text, n, m_cnZOffset)
                                , this.GetDoubleArray(this.txtHeight.Text, n, m_cnHeight))
                        + string.Format("}}\r\n\r\n{0}();", this.txtModuleName.Text)
                        ;
                }
                else
                {
                    // A checked box with an empty name produces the same output as the unchecked
                    // case.
                    this.txtPolygon.Text =
                            pc.CreatePolygon(s, ""
                                , this.GetDoubleArray(this.txtSize.Text, n, m_cnSize)
                                , this.GetDoubleArray(this.txtRes.Text, n, m_cnRes)
                                , this.GetDoubleArray(this.txtXOffset.Text, n, m_cnXOffset)
                                , this.GetDoubleArray(this.txtYOffset.Text, n, m_cnYOffset)
                                , this.GetDoubleArray(this.txtZOffset.Text, n, m_cnZOffset)
                                , this.GetDoubleArray(this.txtHeight.Text, n, m_cnHeight));
                }
            }
            else
            {   // モジュール概要がなければ、すべてのパラメータを変数に更新
                this.txtPolygon.Text =
                        pc.CreatePolygon(s, ""
                            , this.GetDoubleArray(this.txtSize.Text, n, m_cnSize)
                            , this.GetDoubleArray(this.txtRes.Text, n, m_cnRes)
                            , this.GetDoubleArray(this.txtXOffset.Text, n, m_cnXOffset)
                            , this.GetDoubleArray(this.txtYOffset.Text, n, m_cnYOffset)
                            , this.GetDoubleArray(this.txtZOffset.Text, n, m_cnZOffset)
                            , this.GetDoubleArray(this.txtHeight.Text, n, m_cnHeight));
            }
        }
        /// <summary>
        /// カンマ区切り文字列をサイズ分の double 配列に変換
        /// </summary>
        /// <param name="str"></param>
        /// <param name="count"></param>
        /// <param name="ddefault"></param>
        /// <returns></returns>
        private double[] GetDoubleArray(string str, int count, double ddefault)
        {
            // The result always has count entries, whatever the number of entries in the string.
            double[] d = new double[count];
            // Splitting on commas comes before parsing, so a comma can never act as a decimal
            // separator. "1,5" becomes 1 and 5, and "1.5" is 1.5 in every culture.
            string[] s = str.Split(',');
            double p;
            int i = 0;
            // Entries are reused in a cycle when there are fewer than count: "10,20" with count 3
            // gives 10, 20, 10.
            for (int n = 0; n < count; n++)
            {
                // An empty string fills every slot with the default.
                if (String.IsNullOrEmpty(str))
                {
                    p = ddefault;
                }
                else
                {
                    if (i == s.Length) i = 0;
                    // Each entry is trimmed and parsed with the invariant culture. An entry that
                    // fails, such as "x" in "10,x", takes the default only for its own slot, so
                    // count 3 gives 10, default, 10.
                    if (!Double.TryParse(s[i++].Trim(), NumberStyles.Float | NumberStyles.AllowThousands,
                                        CultureInfo.InvariantCulture, out p)) p = ddefault;
                }
                d[n] = p;
            }
            return d;
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the file already exists; within this window it is written
            // only by btnSearch_Click.
            if (File.Exists(this.txtFileName.Text))
            {
                Process.Start(this.txtFileName.Text); // ファイルに設定された既定のプログラムで表示
            }
        }

        private void chkModuleName_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Guards against the checkbox event arriving while txtModuleName is still null.
            if (this.txtModuleName != null)
            {
                this.txtModuleName.IsEnabled = chkModuleName.IsChecked ?? false;
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            // Path.GetDirectoryName throws for an empty or blank path, so none is given then.
            dlg.InitialDirectory = String.IsNullOrWhiteSpace(this.txtFileName.Text) ? "" : Path.GetDirectoryName(this.txtFileName.Text);
            // Path.GetFileName returns an empty string for an empty path, so the dialog then opens
            // with a blank name.
            dlg.FileName = Path.GetFileName(this.txtFileName.Text);
            dlg.Title = "OpenSCAD 起動時保存ファイルを指定してください。";
            dlg.Filter = "OpenSCAD File (*.scad)|*.scad|Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            dlg.DefaultExt = ".scad";
            // Choosing a file both remembers the path and writes the current output text there as
            // UTF-8, replacing any existing content; cancelling changes nothing.
            if (dlg.ShowDialog(this) ?? false)
            {
                this.txtFileName.Text = dlg.FileName;
                File.WriteAllText(this.txtFileName.Text, this.txtPolygon.Text, Encoding.UTF8);
            }
        }

        private void tbText_MouseMove(object sender, MouseEventArgs e)
        {
            // The tooltip is refreshed on every move, so it always shows the current text.
            this.tbText.ToolTip = txtText.Text;
        }
    }
    #endregion
}
