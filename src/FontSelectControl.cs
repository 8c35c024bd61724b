/*
 * Provides a font picker whose combo box lists the system font families, optionally only those
 * with a name in the current UI culture, plus the FontSelect value that the control uses as its
 * DataContext. FontFamilyItem wraps each family and compares by its Source name, so lists rebuilt
 * from scratch still match the chosen item. A static flag on FontFamilyItem, shared by all
 * instances, decides both the filter and how names are shown, and each change to it is followed by
 * rebuilding the list. Callers set IsCurrentCultureOnly first, which fills the list, and then
 * build a FontSelect from that list with GetFontSelect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace ScadFont
{
    /// <summary>
    /// FontSelectBox.xaml の相互作用ロジック
    /// </summary>
    public partial class FontSelectBox : UserControl
    {
        /// <summary>
        /// Single callback invoked from cboFont_SelectionChanged; assigning it replaces any earlier
        /// one, and while it is null selection changes are not reported.
        /// </summary>
        public Action OnSelectionChanged;   // フォント変更時に実行するメソッドの登録用デリゲート
        #region インスタンス初期化
        /// <summary>
        /// Main Window からコールされる初期化メソッド
        /// </summary>
        public FontSelectBox()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Loaded Event（コンストラクタのあと呼ばれる）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // The settings string is a format pattern whose {0} receives the UI culture's display
            // name.
            chkJajpOnly.ToolTip = String.Format(Properties.Settings.Default.F_FontOnly, ci.DisplayName);
        }
        #endregion
        #region 内部メソッド
        /// <summary>
        /// フォントファミリーリストを更新（フィルター変更時に実行）
        /// </summary>
        private void UpdateFontList()
        {
            ICollection<FontFamily> fm = Fonts.SystemFontFamilies;
            // Keying by Source sorts the list by font name, and a family that the filter rejects
            // is simply never added.
            SortedDictionary<string, FontFamilyItem> sd = new SortedDictionary<string, FontFamilyItem>();
            FontFamilyItem ff;
            foreach (var font in fm)
            {
                ff = new FontFamilyItem(font);
                if (FontFamilyItem.IsCurrentCultureFontOnly)
                {   // 自カルチャーに該当するフォント名のみ表示
                    if (ff.IsCurrentCultureFont)
                    {
                        sd.Add(ff.ToString(), ff);
                    }
                }
                else
                {   // すべて表示
                    sd.Add(ff.ToString(), ff);
                }
            }
            // Each refresh builds new FontFamilyItem instances. They compare equal by Source, so the
            // selected item is found again in this list while its family is in it. Otherwise the
            // first family is chosen, as FontSelect does for an unknown name, so that the bound
            // FontFamily never stays null.
            cboFontFamily.ItemsSource = sd.Values;
            if (cboFontFamily.SelectedItem == null) cboFontFamily.SelectedIndex = 0;
        }
        #endregion
        #region イベント処理
        /// <summary>
        /// 自カルチャーフォントのみ表示チェック変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkJajpOnly_CheckChanged(object sender, RoutedEventArgs e)
        {
            // The static flag must be set before the rebuild, because both the filter and the Name
            // text read it.
            FontFamilyItem.IsCurrentCultureFontOnly = chkJajpOnly.IsChecked ?? false;
            this.UpdateFontList();
        }
        #endregion
        #region プロパティアクセサ
        /// <summary>
        /// 自カルチャーフォントチェックボックスプロパティ
        /// </summary>
        public bool IsCurrentCultureOnly
        {
            get { return chkJajpOnly.IsChecked ?? false; }
            set
            {
                chkJajpOnly.IsChecked = value;
                // Keeps the checkbox, the static flag and the list in step, so afterwards the
                // combo box has items and GetFontSelect can be called.
                FontFamilyItem.IsCurrentCultureFontOnly = value;
                this.UpdateFontList();
            }
        }
        /// <summary>
        /// Binding FontSelect
        /// </summary>
        public FontSelect SelectedFont
        {
            // The DataContext is the FontSelect that the XAML bindings read; this returns null if
            // the DataContext holds something else.
            get { return DataContext as FontSelect; }
            set { DataContext = value; }
        }
        #endregion

        #region パブリックメンバメソッド
        /// <summary>
        /// フォント情報再設定
        /// </summary>
        /// <param name="strFontFamilyName"></param>
        /// <param name="eFontStyle"></param>
        /// <param name="eFontWeight"></param>
        /// <param name="eFontStretch"></param>
        /// <returns></returns>
        public FontSelect GetFontSelect(string strFontFamilyName, FontStyle eFontStyle, FontWeight eFontWeight, FontStretch eFontStretch)
        {
            // Resolves the name against the items currently shown, so the list must already be
            // filled; a name missing from the filtered list falls back to its first family.
            return new FontSelect(cboFontFamily.ItemsSource, strFontFamilyName, eFontStyle, eFontWeight, eFontStretch);
        }
        #endregion
        /// <summary>
        /// SelectionChanged Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }
    }

    /// <summary>
    /// Holds the chosen family and its style, weight and stretch as one bindable value.
    /// </summary>
    public class FontSelect
    {
        /// <summary>
        /// 通常コンストラクタ
        /// </summary>
        /// <param name="ff"></param>
        public FontSelect(FontFamilyItem ff)
        {
            FontFamily = ff;
            FontStyle = System.Windows.FontStyles.Normal;
            FontWeight = System.Windows.FontWeights.Normal;
            FontStretch = System.Windows.FontStretches.Normal;
        }
        /// <summary>
        /// 再表示用コンストラクタ
        /// </summary>
        /// <param name="ie"></param>
        /// <param name="strFontFamilyName"></param>
        /// <param name="eFontStyle"></param>
        /// <param name="eFontWeight"></param>
        /// <param name="eFontStretch"></param>
        public FontSelect(IEnumerable ie, string strFontFamilyName, FontStyle eFontStyle, FontWeight eFontWeight, FontStretch eFontStretch)
        {
            // Items are re-keyed by Source so that the saved name can be looked up directly.
            SortedDictionary<string, FontFamilyItem> sd = new SortedDictionary<string, FontFamilyItem>();
            if (ie != null)
            {
                FontFamilyItem ff;
                foreach (var ffo in ie)
                {
                    ff = ffo as FontFamilyItem;
                    sd.Add(ff.ToString(), ff);
                }
            }
            if (sd.ContainsKey(strFontFamilyName))
            {
                this.FontFamily = sd[strFontFamilyName];
            }
            else
            {
                // With an unknown name the first family in sorted order is taken; First throws if
                // the list is empty, so this constructor needs at least one item.
                this.FontFamily = sd.Values.First();
            }
            FontStyle = eFontStyle;
            FontWeight = eFontWeight;
            FontStretch = eFontStretch;
        }

        public FontFamilyItem FontFamily { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStretch FontStretch { get; set; }
    }
    /// <summary>
    /// フォント情報アイテム保持クラス
    /// </summary>
    public class FontFamilyItem
    {
        /// <summary>
        /// 表示するフォントを、現在のロケールが使用する言語名に絞って表示するフラグ
        /// </summary>
        static public bool IsCurrentCultureFontOnly = false;

        /// <summary>
        /// Wrapped family; its Source is the identity used by ToString, Equals and GetHashCode.
        /// </summary>
        private FontFamily font;
        #region instance initialize
        public FontFamilyItem(FontFamily Font)
        {
            this.font = Font;
        }
        #endregion

        #region public member override
        public override string ToString()
        {
            return this.font.Source;
        }
        public override bool Equals(object obj)
        {
            // Two items are equal when their Source strings match, and GetHashCode hashes that
            // same string, so the pair stays consistent for dictionaries and for the combo box's
            // lookup of the selected item.
            return obj is FontFamilyItem && obj.ToString() == this.ToString();
        }
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
        #endregion

        #region Property Accessor
        public FontFamily FontFamily
        {
            get { return this.font; }
        }
        public bool IsCurrentCultureFont
        {
            get
            {
                var ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // True only when FamilyNames has an entry under the XmlLanguage built from the UI
                // culture's name.
                return this.font.FamilyNames.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage(ci.Name));
            }
        }
        /// <summary>
        /// カルチャー文字名を結合したフォント名
        /// </summary>
        public string Name
        {
            get
            {
                var ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
                System.Windows.Markup.XmlLanguage lang = System.Windows.Markup.XmlLanguage.GetLanguage(ci.Name);
                // With the filter on, the localized name leads: Source A with localized name B
                // shows as "B (A)". With the filter off it shows as "A (B)", and a family without
                // a localized name shows just A.
                if (this.font.FamilyNames.ContainsKey(lang))
                {
                    string s = font.FamilyNames[lang];
                    if (IsCurrentCultureFontOnly)
                    {
                        return s + " (" + this.font.Source + ")";
                    }
                    else
                    {
                        return this.font.Source + " (" + s + ")";
                    }
                }
                return this.font.Source;
            }
        }
        /// <summary>
        /// 本来のフォント名
        /// </summary>
        public string OrgnName
        {
            get
            {
                // Same value as ToString; MainWindow uses it to rebuild a FontFamily and to save
                // the choice.
                return this.font.Source;
            }
        }
        #endregion
    }
}
