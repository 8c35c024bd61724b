/*
 * Makes every TextBox in the application select all of its text when it gains keyboard focus or is
 * double-clicked. The mouse handler runs on the preview press. A click on a TextBox that does not
 * have focus becomes a plain focus call and is swallowed, so the click cannot place the caret and
 * undo the select-all done by the focus handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ScadFont
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Class handlers apply to every TextBox instance, including ones created later, so
        /// registering them once at startup covers all windows.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // 全 TextBox に GotFocus したときにテキスト全選択するイベントを登録
            EventManager.RegisterClassHandler(typeof(TextBox)
                                            , TextBox.PreviewMouseLeftButtonDownEvent
                                            , new MouseButtonEventHandler(SelectivelyIgnoreMouseButton));
            EventManager.RegisterClassHandler(typeof(TextBox)
                                            , TextBox.GotKeyboardFocusEvent
                                            , new RoutedEventHandler(SelectAllText));
            EventManager.RegisterClassHandler(typeof(TextBox)
                                            , TextBox.MouseDoubleClickEvent
                                            , new RoutedEventHandler(SelectAllText));
            base.OnStartup(e);
        }
        /// <summary>
        /// マウスでテキストボックスにフォーカスを当てたときの全選択用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Climbs from the element actually hit, such as a part of the template, up to the
            // owning TextBox; when none is found the press is left alone.
            DependencyObject obj = e.OriginalSource as UIElement;
            while (obj != null)
            {
                if (obj is TextBox)
                {
                    var dobj = (TextBox)obj;
                    if (!dobj.IsKeyboardFocusWithin)
                    {
                        dobj.Focus();
                        // A box that already has focus gets its click normally, so a second click
                        // still places the caret.
                        e.Handled = true;
                    }
                    break;
                }
                // 親に向かって遡る
                obj = VisualTreeHelper.GetParent(obj);
            }
        }

        /// <summary>
        /// テキストボックスのテキストを全選択するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllText(object sender, RoutedEventArgs e)
        {
            var tb = e.OriginalSource as TextBox;
            tb?.SelectAll();
        }
    }
}
