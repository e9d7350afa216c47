/*
 * Shows mail rows held in a two-dimensional string array one at a time in a small window, and lets
 * the user browse them and act on the message on screen. The index in shown picks the row. Only
 * the slide handlers and Window_Activated change it, and each of them rebuilds textBlock1 from
 * fixed columns and sets message_id from the link in column 2, so actions use the id of the row on
 * screen. Actions go through MainWindow, either as a raw Gmail web request through requeter or as
 * calls on its service object, and each of them can move on or close the panel when checkBox3 is
 * ticked. A settings mode snapshots colours, opacity, font and size and lets sliders edit them
 * live. It then either stores them through MainWindow.store or restores the snapshot.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Diagnostics;
using Fenrenix;

namespace MessagePanels
{
    public partial class panel : Window
    {
        /// <summary>
        /// One row per message. Columns 0, 1, 6 and 7 are shown as text, 2 holds a link carrying
        /// the message id, 3 a timestamp, and 99 the last status text for that row, so each row
        /// needs at least 100 columns.
        /// </summary>
        string[,] panelsdatas;
        /// <summary>
        /// Header values are shown as given: with count "5", fullcount "12" and shown 1, the header
        /// reads "2/5  (12)".
        /// </summary>
        public string count;
        public string fullcount;
        /// <summary>
        /// Zero-based index of the row on screen.
        /// </summary>
        int shown;
        /// <summary>
        /// Set while a slide animation runs; the slide handlers and the mouse wheel handler check
        /// it.
        /// </summary>
        bool anim_running;
        /// <summary>
        /// True from opening settings in button11_Click until saving or reverting, so a second
        /// opening cannot overwrite the snapshot with edited values.
        /// </summary>
        bool settings_shown;
        /// <summary>
        /// Id of the row on screen, extracted from column 2; null until the first activation.
        /// </summary>
        string message_id;
        /// <summary>
        /// Snapshot of background, opacity and foreground as strings, taken when settings open and
        /// parsed back by button10_Click to revert.
        /// </summary>
        string bgr;
        string bgg;
        string bgb;
        string opacity;
        string fgr;
        string fgg;
        string fgb;
        /// <summary>
        /// Font name and size snapshot, taken and used the same way.
        /// </summary>
        string orig_font;
        string orig_size;
        /// <summary>
        /// Window height and top from before settings enlarged the window; saving and reverting
        /// both put them back.
        /// </summary>
        double orig_height;
        double orig_top;

        /// <summary>
        /// Runs all dispatcher work queued above Background priority, then returns: the nested
        /// frame keeps pumping until the Background callback sets Continue to false, which ends
        /// PushFrame.
        /// </summary>
        private static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
            new SendOrPostCallback(
                delegate (object arg)
                {
                    var f = arg as DispatcherFrame;
                    f.Continue = false;
                }), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Blocks the caller for about delay seconds while keeping the window responsive. It runs
        /// 100 * delay + 1 rounds of pumping pending work and sleeping 10 ms, so delay 2 gives 201
        /// rounds, a little over 2 s.
        /// </summary>
        public void WpfSleep(int delay)
        {
            for (int i = 0; i <= 100 * delay; i++)
            {
                DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Returns the text after "message_id=" up to the next "&amp;". For
        /// "?a=1&amp;message_id=abc&amp;b=2" the first line leaves "abc&amp;b=2" and the Substring
        /// gives "abc". If either marker is missing, IndexOf returns -1 and Remove or Substring
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        string extract_id(string link)
        {
            link = link.Remove(0, link.IndexOf("message_id")).Replace("message_id=", "");
            link = link.Substring(0, link.IndexOf("&"));
            return link;
        }

        /// <summary>
        /// Drops everything before the first D(["a" marker, splits on double quotes, keeps piece 3
        /// (the second quoted string after the marker) and cuts it at the first backslash. For
        /// D(["a","Moved\x"] the pieces are D([, a, a comma, Moved\x and ], which gives "Moved".
        /// Without the marker Remove throws, and action's catch receives it.
        /// </summary>
        string extract_resp(string rawresp)
        {
            string resp = rawresp.Remove(0, rawresp.IndexOf("D([\"a\""));
            resp = resp.Split('"').GetValue(3).ToString();
            try
            {
                // With no backslash IndexOf gives -1 and Substring throws; the empty catch then
                // keeps the whole piece.
                resp = resp.Substring(0, resp.IndexOf('\\'));
            }
            catch { }
            return resp;
        }

        /// <summary>
        /// Must hold at least one row before the window is first activated, because
        /// Window_Activated reads the row at index shown at once.
        /// </summary>
        public string[,] Panelsdatas
        {
            get { return panelsdatas; }
            set { panelsdatas = value; }
        }

        public panel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the window down 3 px per step with a 2 ms sleep between steps, then closes it; a
        /// 300 px high window takes 100 steps. Other handlers also call it directly with null
        /// arguments to close the panel after an action.
        /// </summary>
        public void button1_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < this.Height; i = i + 3)
            {
                Thread.Sleep(2);
                this.Top = SystemParameters.WorkArea.BottomRight.Y - this.Height + i;
            }
            this.Close();
        }
        
        /// <summary>
        /// Shows the next row: slides textBlock1 out to the left, swaps in the new row's text, then
        /// slides it in from the right. The status line is cleared during the slide and refilled
        /// from column 99 of the new row.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // A click or auto-advance that arrives while a slide's wait loop pumps the dispatcher
            // is dropped, so each slide moves the row by one and stays inside the array.
            if (anim_running) return;
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            // On the last row there is nothing to slide to. With checkBox3 ticked the panel closes
            // instead, which is where auto-advance after an action ends.
            if (shown >= panelsdatas.GetLength(0) - 1)
            {

                if (mw.checkBox3.IsChecked == true) this.button1_Click(null, null);
                return;
            }
            DoubleAnimation animation = new DoubleAnimation();
            animation.From = 0;
            animation.To = -this.Width;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            TranslateTransform translateTransform = new TranslateTransform();
            this.textBlock1.RenderTransform = translateTransform;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            anim_running = true;

            textBlock2.Text = "";

            // Busy-waits until the animation has moved the text a full width. Each Invoke at
            // Background priority lets rendering and the animation clock run before the loop
            // checks X again.
            while (translateTransform.X > -this.Width)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));
            }
            shown++;
            message_id = extract_id(panelsdatas[shown, 2]);
            // Five lines: the header, then column 3 with every T turned into two spaces and every
            // Z removed, then columns 0 and 1, then column 6 with column 7 in brackets.
            // Window_Activated and button3_Click build the same lines.
            textBlock1.Text = Convert.ToString(shown + 1) + "/" + count + "  (" + fullcount + ")";
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 3].Replace("T", "  ").Replace("Z", "");
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 0];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 1];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 6] + " (" + panelsdatas[shown, 7] + ")";


            // The same animation object is reused for the slide back in, from the right edge to 0.
            animation.From = this.Width;
            animation.To = 0;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            this.textBlock1.RenderTransform = translateTransform;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            // Waits until the text is back at X 0 before clearing anim_running.
            while (translateTransform.X > 0)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));
            }
            anim_running = false;
            textBlock2.Text = panelsdatas[shown,99];
        }

        /// <summary>
        /// Shows the previous row the same way as button2_Click with the directions swapped: out to
        /// the right, in from the left. On row 0 nothing happens and the panel stays open.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // As in button2_Click, a slide already running is left to finish.
            if (anim_running) return;
            if(shown<=0) return;
            DoubleAnimation animation = new DoubleAnimation();
            animation.From = 0;
            animation.To = this.Width;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            TranslateTransform translateTransform = new TranslateTransform();
            this.textBlock1.RenderTransform = translateTransform;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            anim_running = true;

            textBlock2.Text = "";

            while (translateTransform.X < this.Width)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));
            }
            shown--;
            message_id = extract_id(panelsdatas[shown, 2]);
            textBlock1.Text = Convert.ToString(shown + 1) + "/" + count + "  (" + fullcount + ")";
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 3].Replace("T", "  ").Replace("Z", "");
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 0];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 1];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 6] + " (" + panelsdatas[shown, 7] + ")";

            
            animation.From = -this.Width;
            animation.To = 0;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            this.textBlock1.RenderTransform = translateTransform;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            while (translateTransform.X < 0)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                new ThreadStart(delegate { }));
            }
            anim_running = false;
            textBlock2.Text = panelsdatas[shown, 99];
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // Only the first activation, before any row is shown, starts at the first row; a later
            // one shows the row the user browsed to again, so an action acts on that row's id.
            if (message_id == null) shown = 0;
            // Only textBlock1 is rebuilt here; textBlock2 keeps whatever status it already had.
            message_id = extract_id(panelsdatas[shown,2]);
            textBlock1.Text = Convert.ToString(shown + 1) + "/" + count + "  (" + fullcount + ")";
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 3].Replace("T", "  ").Replace("Z", "");
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 0];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 1];
            textBlock1.Text = textBlock1.Text + "\n" + panelsdatas[shown, 6] + " (" + panelsdatas[shown, 7] + ")";
        }
        
        
        /// <summary>
        /// Wheel up (positive Delta) moves to the next row, wheel down to the previous one.
        /// </summary>
        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0 && !anim_running)
            {                
                button2_Click(null, null);
            }
            if (e.Delta < 0 && !anim_running)
            {
                button3_Click(null, null);
            }
        }

        /// <summary>
        /// Opens the row's link in the default browser only when it parses as an absolute http or
        /// https URI; any other value is skipped. With checkBox3 ticked the panel then waits about
        /// 2 s and closes in either case.
        /// </summary>
        private void button5_Click(object sender, RoutedEventArgs e)
        {
            Uri link;
            if (Uri.TryCreate(panelsdatas[shown, 2], UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(link.AbsoluteUri);
            }
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (mw.checkBox3.IsChecked == true)
            {
                WpfSleep(2);
                button1_Click(null, null);
            }
        }

        /// <summary>
        /// Runs the web action named by type on the shown message. Without mw.advanced it only
        /// opens a SerialWin. Otherwise it sends a GET carrying the session key, the at value,
        /// message_id as t and type as act, follows Location_Header with a second GET when that is
        /// non-empty, and shows the extracted status.
        /// </summary>
        public void action(String type)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (!mw.advanced)
            {
                mw.SerialWindow = new SerialWin();
                mw.SerialWindow.Show();
            }
            else
            {
                String Response;
                try
                {
                    Response = mw.requeter("https://mail.google.com/mail/?&ik=" + mw.SessionKey + "&at=" + mw.gmail_at + "&t=" + message_id + "&view=up&rt=h&search=inbox&act=" + type,
                        "GET", "", mw.TheCookies, false);
                    if (mw.Location_Header != "") Response = mw.requeter(mw.Location_Header, "GET", "", mw.TheCookies, false);
                    textBlock2.Text = extract_resp(Response);
                    // Storing the status in column 99 lets the slide handlers show it again when
                    // the user comes back to this row.
                    panelsdatas[shown, 99] = textBlock2.Text;
                    // Moves to the next row after about 2 s; on the last row this closes the panel
                    // instead.
                    if (mw.checkBox3.IsChecked == true)
                    {
                        WpfSleep(2);
                        button2_Click(null, null);
                    }
                }
                catch
                {
                    mw.SendMessageToPanel("Logging...");

                    // The request is sent once more inside this try, so a second failure ends in
                    // the error status and not in an exception out of the handler.
                    try
                    {
                        mw.SendMessageToPanel("Logging...OK");
                        Response = mw.requeter("https://mail.google.com/mail/?&ik=" + mw.SessionKey + "&at=" + mw.gmail_at + "&t=" + message_id + "&view=up&rt=h&search=inbox&act=" + type,
                        "GET", "", mw.TheCookies, false);
                        if (mw.Location_Header != "") Response = mw.requeter(mw.Location_Header, "GET", "", mw.TheCookies, false);
                        textBlock2.Text = extract_resp(Response);
                        panelsdatas[shown, 99] = textBlock2.Text;
                    }
                    catch
                    {
                        mw.SendMessageToPanel("Logging...Error");
                        return;
                    }
                    // The advance runs only after the retry succeeds, because the inner catch
                    // returns before it.
                    if (mw.checkBox3.IsChecked == true)
                    {
                        WpfSleep(2);
                        button2_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Trashes the whole thread of the shown message through mw.service. As with action, this
        /// needs mw.advanced and otherwise opens a SerialWin.
        /// </summary>
        private void button6_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (!mw.advanced)
            {
                mw.SerialWindow = new SerialWin();
                mw.SerialWindow.Show();
            }
            else
            {
                try
                {
                    // The message is first looked up to get its thread id, then the whole thread
                    // is trashed. A failure shows in the status text.
                    mw.service.Users.Threads.Trash("me", mw.service.Users.Messages.Get("me", message_id).Execute().ThreadId).Execute();
                    textBlock2.Text = "Thread trashed";
                    if (mw.checkBox3.IsChecked == true)
                    {
                        WpfSleep(2);
                        button2_Click(null, null);
                    }
                }
                catch
                {
                    textBlock2.Text = "Thread not trashed";
                }
            }
        }

        /// <summary>
        /// Marks the thread as spam by adding the SPAM label through a thread modify request, after
        /// looking up the message for its thread id. On success it can auto-advance; on failure
        /// only the status text changes.
        /// </summary>
        private void button7_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (!mw.advanced)
            {
                mw.SerialWindow = new SerialWin();
                mw.SerialWindow.Show();
            }
            else
            {
                try
                {
                    Google.Apis.Gmail.v1.Data.ModifyThreadRequest mods = new Google.Apis.Gmail.v1.Data.ModifyThreadRequest();
                    mods.AddLabelIds = new List<string> { "SPAM" };
                    mw.service.Users.Threads.Modify(mods, "me", mw.service.Users.Messages.Get("me", message_id).Execute().ThreadId).Execute();

                    textBlock2.Text = "Thread spammed";
                    if (mw.checkBox3.IsChecked == true)
                    {
                        WpfSleep(2);
                        button2_Click(null, null);
                    }
                }
                catch
                {
                    textBlock2.Text = "Thread not spammed";
                }
            }
        }

        /// <summary>
        /// Marks the thread as read by removing the UNREAD label; the lookup, status text and
        /// auto-advance work as in button7_Click.
        /// </summary>
        private void button8_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (!mw.advanced)
            {
                mw.SerialWindow = new SerialWin();
                mw.SerialWindow.Show();
            }
            else
            {
                try
                {
                    Google.Apis.Gmail.v1.Data.ModifyThreadRequest mods = new Google.Apis.Gmail.v1.Data.ModifyThreadRequest();
                    mods.RemoveLabelIds = new List<string> { "UNREAD" };
                    mw.service.Users.Threads.Modify(mods, "me", mw.service.Users.Messages.Get("me", message_id).Execute().ThreadId).Execute();
                    textBlock2.Text = "Thread marked as read";
                    if (mw.checkBox3.IsChecked == true)
                    {
                        WpfSleep(2);
                        button2_Click(null, null);
                    }
                }
                catch
                {
                    textBlock2.Text = "Thread not marked as read";
                }
            }
        }

        /// <summary>
        /// Sliders 1 to 3 give the background's red, green and blue, and each handler rebuilds the
        /// brush from all three. Convert.ToByte rounds the double, so 127.6 gives 128, and it
        /// throws OverflowException outside 0 to 255.
        /// </summary>
        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider1.Value), Convert.ToByte(slider2.Value), Convert.ToByte(slider3.Value)));
        }

        private void slider2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider1.Value), Convert.ToByte(slider2.Value), Convert.ToByte(slider3.Value)));
        }

        private void slider3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider1.Value), Convert.ToByte(slider2.Value), Convert.ToByte(slider3.Value)));
        }

        /// <summary>
        /// Slider 4 holds opacity in percent: 75 gives 0.75.
        /// </summary>
        private void slider4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Opacity = slider4.Value / 100;
        }

        /// <summary>
        /// Saves the settings: stores the colour parts, opacity, font name and size as strings
        /// through mw.store, then shrinks the window back to the height and top recorded by
        /// button11_Click and leaves settings mode. It relies on button11_Click having run first,
        /// and the casts throw InvalidCastException if a brush is not a SolidColorBrush.
        /// </summary>
        private void button9_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            Brush br = this.Background;
            mw.store("BGR", ((SolidColorBrush)br).Color.R.ToString());
            mw.store("BGG", ((SolidColorBrush)br).Color.G.ToString());
            mw.store("BGB", ((SolidColorBrush)br).Color.B.ToString());

            mw.store("Opacity", this.Opacity.ToString());

            br = this.Foreground;
            mw.store("FGR", ((SolidColorBrush)br).Color.R.ToString());
            mw.store("FGG", ((SolidColorBrush)br).Color.G.ToString());
            mw.store("FGB", ((SolidColorBrush)br).Color.B.ToString());

            mw.store("Font", textBlock1.FontFamily.ToString());
            mw.store("FontSize", textBlock1.FontSize.ToString());

            this.Height = orig_height;
            this.Top = orig_top;

            settings_shown = false;
            slider9.IsEnabled = true;
        }

        /// <summary>
        /// Reverts to the snapshot from button11_Click, then moves the sliders back to match.
        /// Setting a slider raises its ValueChanged handler, which rebuilds the same brush or size
        /// again.
        /// </summary>
        private void button10_Click(object sender, RoutedEventArgs e)
        {
            this.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(bgr), Convert.ToByte(bgg), Convert.ToByte(bgb)));
            this.Opacity = Convert.ToDouble(opacity);
            this.Foreground = new SolidColorBrush(Color.FromRgb(Convert.ToByte(fgr), Convert.ToByte(fgg), Convert.ToByte(fgb)));

            Brush br = this.Background;
            slider1.Value = ((SolidColorBrush)br).Color.R;
            slider2.Value = ((SolidColorBrush)br).Color.G;
            slider3.Value = ((SolidColorBrush)br).Color.B;

            // Opacity 0.75 puts slider 4 back at 75.
            slider4.Value = 100 * this.Opacity;

            br = textBlock1.Foreground;
            slider5.Value = ((SolidColorBrush)br).Color.R;
            slider6.Value = ((SolidColorBrush)br).Color.G;
            slider7.Value = ((SolidColorBrush)br).Color.B;

            textBlock1.FontFamily = new FontFamily(orig_font);
            textBlock1.FontSize = Convert.ToDouble(orig_size);
            slider8.Value = textBlock1.FontSize;

            this.Height = orig_height;
            this.Top = orig_top;

            settings_shown = false;
            slider9.IsEnabled = true;
        }

        /// <summary>
        /// Opens settings mode; a second click before saving or reverting does nothing.
        /// </summary>
        private void button11_Click(object sender, RoutedEventArgs e)
        {
            if (settings_shown) return;

            // Selecting the matching font raises listBox1_SelectionChanged, which sets the same
            // family again.
            listBox1.ItemsSource = Fonts.SystemFontFamilies;
            for (int i = 0; i < Fonts.SystemFontFamilies.Count; i++)
            {
                if (listBox1.Items[i].ToString() == textBlock1.FontFamily.ToString())
                {
                    listBox1.SelectedItem = listBox1.Items[i];
                    listBox1.ScrollIntoView(listBox1.SelectedItem);
                }
            }
            listBox1.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);

            // Snapshot for button10_Click, stored as strings and parsed back there.
            Brush br = this.Background;
            bgr = ((SolidColorBrush)br).Color.R.ToString();
            bgg = ((SolidColorBrush)br).Color.G.ToString();
            bgb = ((SolidColorBrush)br).Color.B.ToString();

            opacity = this.Opacity.ToString();

            br = this.Foreground;
            fgr = ((SolidColorBrush)br).Color.R.ToString();
            fgg = ((SolidColorBrush)br).Color.G.ToString();
            fgb = ((SolidColorBrush)br).Color.B.ToString();

            orig_font = textBlock1.FontFamily.ToString();
            orig_size = textBlock1.FontSize.ToString();

            orig_height = this.Height;
            orig_top = this.Top;

            // Grows the window by a further height / 2.4 to make room for the settings controls
            // (240 becomes 340) and moves the top so the bottom stays on the work area's bottom
            // edge.
            this.Height = this.Height + this.Height/2.4;
            this.Top = SystemParameters.WorkArea.BottomRight.Y - this.Height;

            settings_shown = true;
            // Zoom is disabled while the snapshot height is held, because saving or reverting
            // would undo any resize by restoring orig_height.
            slider9.IsEnabled = false;
        }

        /// <summary>
        /// Sliders 5 to 7 set the window foreground's red, green and blue, with the same rounding
        /// and range as the background sliders.
        /// </summary>
        private void slider5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Foreground = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider5.Value), Convert.ToByte(slider6.Value), Convert.ToByte(slider7.Value)));
        }

        private void slider6_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Foreground = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider5.Value), Convert.ToByte(slider6.Value), Convert.ToByte(slider7.Value)));
        }

        private void slider7_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.Foreground = new SolidColorBrush(Color.FromRgb(Convert.ToByte(slider5.Value), Convert.ToByte(slider6.Value), Convert.ToByte(slider7.Value)));
        }

        /// <summary>
        /// SelectedIndex matches a position in Fonts.SystemFontFamilies because that collection is
        /// the list's ItemsSource. A value of -1, with nothing selected, would make ElementAt
        /// throw.
        /// </summary>
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            textBlock1.FontFamily = Fonts.SystemFontFamilies.ElementAt(listBox1.SelectedIndex);
        }

        private void slider8_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            textBlock1.FontSize = slider8.Value;
        }

        /// <summary>
        /// Resizes only when the mouse button is released. Width is a quarter of the work-area
        /// width times the slider value, height is width / 2.1, and the window is pinned to the
        /// work area's bottom-right corner. A 1920 px work area and value 1 give width 480 and
        /// height about 228.6.
        /// </summary>
        private void slider9_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Width = SystemParameters.WorkArea.Width * slider9.Value / 4;
            this.Height = this.Width / 2.1;
            this.Top = SystemParameters.WorkArea.BottomRight.Y - this.Height;
            this.Left = SystemParameters.WorkArea.BottomRight.X - this.Width;
        }

        /// <summary>
        /// Stores the zoom slider value whenever the panel closes, including through button1_Click.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            mw.store("Zoom", slider9.Value.ToString());
        }

        /// <summary>
        /// Opens the inbox in the default browser and, with checkBox3 ticked, closes the panel
        /// after about 2 s.
        /// </summary>
        private void button12_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://mail.google.com/mail/#inbox");
            MainWindow mw = ((MainWindow)App.Current.MainWindow);
            if (mw.checkBox3.IsChecked == true)
            {
                WpfSleep(2);
                button1_Click(null, null);
            }
        }
    }
}
