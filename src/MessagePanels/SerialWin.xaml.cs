using System;
using System.Windows;
using System.Windows.Controls;
using Fenrenix;
namespace MessagePanels
{
    /// <summary>
    /// Interaction logic for SerialWin.xaml
    /// </summary>
    public partial class SerialWin : Window
    {
        public SerialWin() { InitializeComponent(); }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Assumes the application's main window is a MainWindow; the cast throws if it is not.
            MainWindow mw = (MainWindow)App.Current.MainWindow;
            label2.Content = mw.GetProcessorID();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetData(DataFormats.Text, label2.Content);
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mw = (MainWindow)App.Current.MainWindow;
            // The expected serial is derived from this machine's processor id, so a serial matches
            // only on the machine whose id was sent.
            if (textBox1.Text == Serial.MakePassword(mw.GetProcessorID(), "311"))
            {
                MessageBox.Show("Serial OK !");
                // Only a match stores the serial and enables advanced mode; both outcomes close
                // the window.
                mw.store("Serial", textBox1.Text);
                mw.advanced = true;
                mw.button4.IsEnabled = false;
                Close();
            }
            else
            {
                MessageBox.Show("Wrong Serial !");
                Close();
            }
        }
    }
}
