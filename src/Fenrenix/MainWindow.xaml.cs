using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

// for credential
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;

using MessagePanels;
using MessagePanels.Properties;
using System.Globalization;
using Label = Google.Apis.Gmail.v1.Data.Label;
using System.Runtime.InteropServices;

namespace Fenrenix
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region credential
        // If modifying these scopes, delete your previously saved credentials
        // in credPath
        private static string[] Scopes = { GmailService.Scope.GmailModify };
        private static string ApplicationName = "Fenrenix";
        #endregion


        string[,] notified;
        private panel Panel;
        public SerialWin SerialWindow;
        #region cookies C#, gmail


        public System.Net.CookieContainer TheCookies;
        public string Location_Header;
        public string gmail_at;
        public string SessionKey;
        public string LoginCookieToken;
        public string FormToken;
        #endregion

        #region Miscs C#
        //cryptoing"
        private static byte[] bytes = ASCIIEncoding.ASCII.GetBytes("CHANGEME");


        // verif xe au boot
        public ConfigurationManager config;
        #endregion


        /// <summary>
        /// timer tick properties
        /// </summary>
        private System.Windows.Threading.DispatcherTimer CheckTimer;

        //for comm with serial
        public bool advanced;

        public UserCredential credential;
        public GmailService service;
        
        [DllImport("user32.dll")]
        private static extern int GetForegroundWindow();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        public string credPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".credentials/gdow-google-authorization.json");

        #region Startup shortcut
        /// <summary>
        /// create a shortcut app.
        /// </summary>
        /// <param name="linkName">app name</param>
        void appShortcutToStartup(string linkName)
        {
            IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = wsh.CreateShortcut(
                Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\" + linkName + ".lnk") as IWshRuntimeLibrary.IWshShortcut;
            shortcut.Arguments = "";
            // The target is built from the current directory, so the shortcut points at the right
            // executable only when the app was started from its own folder.
            shortcut.TargetPath = Environment.CurrentDirectory + "\\" + linkName + ".exe";
            shortcut.WindowStyle = 1;
            shortcut.Description = linkName;
            shortcut.WorkingDirectory = Environment.CurrentDirectory + "\\";
            shortcut.Save();
        }

        void deleteShortcutFromStartup(string linkName)
        {
            string startupfolderpath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            System.IO.File.Delete(startupfolderpath + "\\" + linkName + ".lnk");
        }
        #endregion

        #region Array Stuff
        /// <summary>
        /// remove the 1st line of a 100x100 matrice
        /// </summary>
        /// <param name="array1"></param>
        /// <returns></returns>
        string[,] remove1stline(string[,] array1)
        {
            // The result has one row fewer; the last pass of the loop reads past the source and is
            // absorbed by the catch, so the header row is dropped and every other row moves up by
            // one.
            string[,] array2 = new string[array1.GetLength(0) - 1, array1.GetLength(1)];
            for (int i = 0; i < array1.GetLength(0); i++)
            {
                for (int j = 0; j < array1.GetLength(1); j++)
                {
                    try
                    {
                        array2[i, j] = array1[i + 1, j];
                    }
                    catch { }
                }
            }
            return array2;
        }


        /// <summary>
        /// compare id matrice to remove duplicates
        /// </summary>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <returns></returns>
        string[,] compare(string[,] array1, string[,] array2)
        {

            // Column 5 of each row in the second matrix forms the list of keys already seen.
            ArrayList list = new ArrayList();

            for (int i = 0; i < array2.GetLength(0); i++)
            {
                list.Add(array2[i, 5]);
            }

            ArrayList list2 = new ArrayList();

            for (int i = 0; i < array1.GetLength(0); i++)
            {
                // Row indexes are collected first so the result can be sized exactly; two null
                // keys also count as a match.
                if (list.IndexOf(array1[i, 5]) == -1) { list2.Add(i); }
            }
            string[,] array3 = new string[list2.Count, array1.GetLength(1)];


            for (int i = 0; i < array3.GetLength(0); i++)
            {
                for (int j = 0; j < array1.GetLength(1); j++)
                {
                    try
                    {
                        array3[i, j] = array1[Convert.ToInt32(list2[i]), j];
                    }
                    catch { }
                }

            }
            return array3;
        }


        /// <summary>
        /// truncate matrix
        /// </summary>
        /// <param name="myarray"></param>
        /// <returns></returns>
        string[,] truncempty(string[,] myarray)
        {


            int i = 0;
            // The scan stops at the first row whose column 1 is null, capped at the last index:
            // with rows 0 to 20 filled, i ends at 21 and 21 rows are kept.
            while ((myarray[i, 1] != null) && (i < myarray.GetLength(0) - 1)) { i++; }


            string[,] result = new string[i, myarray.GetLength(1)];


            for (int j = 0; j < i; j++)
            {
                for (int k = 0; k < myarray.GetLength(1); k++)
                {
                    try
                    {
                        result[j, k] = myarray[j, k];
                    }
                    catch { }
                }
            }
            return result;
        }
        #endregion

        #region Google Gdow stuff

        /// <summary>
        /// get https://mail.google.com/mail/feed/atom result
        /// </summary>
        /// <returns></returns>
        string inbox_infos()
        {

            // Any failure, in the token refresh or in the request, returns null instead of
            // throwing.
            try{
            //OAuth 2.0, refresh token with credential
            if (credential.Token.IsExpired(Google.Apis.Util.SystemClock.Default))
            {
                   
                bool aresult = false;
                // This blocks the UI thread until the refresh finishes.
                aresult = credential.RefreshTokenAsync(System.Threading.CancellationToken.None).Result;
                
                int counter = 0;
                while (!aresult && (counter <= 10))
                {
                    DoEvents();
                    System.Threading.Thread.Sleep(500);
                    counter++;
                }


                if (!aresult)
                {
                    
                    //fallback
                    return null;
                }
            }


                WebRequest request = System.Net.WebRequest.Create("https://mail.google.com/mail/feed/atom");
                // An 8 second timeout keeps a dead connection from hanging the UI thread, which
                // runs this call.
                request.Timeout = 8000;

                // The feed is authorised with the OAuth access token, so it depends on the
                // GmailModify credential created at startup.
                request.Headers.Add("authorization", "Bearer " + credential.Token.AccessToken);


                WebResponse response = request.GetResponse();

                StreamReader stream = new System.IO.StreamReader(response.GetResponseStream());
                string apiresult = stream.ReadToEnd();
                // Closing the response frees its connection for the next check.
                response.Close();
                stream.Close();


            return apiresult; }
           
            catch { return null; }
        }



        /// <summary>
        /// parse the result of previous function
        /// </summary>
        /// <param name="xmlinfos"></param>
        /// <returns></returns>
        string[,] parse_infos(string xmlinfos)
        {


            // A null feed, from a failed request, turns into a null result, which check shows as
            // the error badge.
            if (xmlinfos == null) return null;
            // The grid is fixed at 100 rows by 100 columns: row 0 holds the feed header fields and
            // each entry element opens the next row, so more than 99 entries or 100 fields would
            // throw here.
            string[,] result = new string[100, 100];
            int cpt1 = 0;
            int cpt2 = 0;
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(xmlinfos)))
            {
                while (reader.Read())
                {

                    // End tags carry the same names as start tags; ReadString on an end tag gives
                    // an empty string, so the fields are still written in document order.
                    switch (reader.Name)
                    {

                        case "fullcount":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        case "entry":
                            // Only the start tag of an entry opens a new row; without this check
                            // the closing tag would open an empty row too.
                            if (reader.NodeType == System.Xml.XmlNodeType.Element)
                            {
                                {
                                    cpt1++;
                                    cpt2 = 0;
                                }
                                break;
                            }
                            break;
                        case "title":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        case "summary":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        // The link value is taken from the element's second attribute, by
                        // position, not by name.
                        case "link":
                            result[cpt1, cpt2] = reader.GetAttribute(1);
                            cpt2++;
                            break;
                        case "modified":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        case "issued":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        // Within an entry row, column 5 is the value compare and check use as the
                        // entry's identity, so the order of these cases matters.
                        case "id":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;

                        case "name":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        case "email":
                            result[cpt1, cpt2] = reader.ReadString();
                            cpt2++;
                            break;
                        default:
                            break;
                    }

                }
            }

            // Trailing rows left unfilled are cut off so the row count equals the header plus the
            // parsed entries.
            result = truncempty(result);

            return result;
        }


        /// <summary>
        /// Http requests
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <param name="poststr"></param>
        /// <param name="cc"></param>
        /// <param name="redirect"></param>
        /// <returns></returns>
        public string requeter(string url, string method, string poststr, System.Net.CookieContainer cc, bool redirect)
        {
            System.Net.HttpWebRequest myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            myHttpWebRequest.ContentType = "application/x-www-form-urlencoded";
            myHttpWebRequest.AllowAutoRedirect = redirect;
            myHttpWebRequest.Headers["Google-Accounts-XSRF"] = "1";

            myHttpWebRequest.CookieContainer = cc;
            myHttpWebRequest.Method = method;

        


            // Only POST sends a body; it is encoded with code page 1252 and the length is set
            // before the stream is written.
            if (method.Equals("POST"))
            {
                byte[] bytes = ASCIIEncoding.GetEncoding(1252).GetBytes(poststr);
                myHttpWebRequest.ContentLength = bytes.Length;
                System.IO.Stream stream = myHttpWebRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
            System.Net.HttpWebResponse myHttpWebResponse = (System.Net.HttpWebResponse)myHttpWebRequest.GetResponse();
            Encoding enc = System.Text.Encoding.UTF8;
            System.IO.StreamReader responseStream = new System.IO.StreamReader(myHttpWebResponse.GetResponseStream(), enc);
            string results = responseStream.ReadToEnd();

            // Only the GMAIL_AT cookie is kept apart; every other cookie stays in the container
            // that was passed in.
            if (myHttpWebResponse.Cookies != null && myHttpWebResponse.Cookies.Count != 0)
            {
                for (int i = 0; i < myHttpWebResponse.Cookies.Count; i++)
                {
                    if (myHttpWebResponse.Cookies[i].Name == "GMAIL_AT") gmail_at = myHttpWebResponse.Cookies[i].Value;


                }
            }

            // The Location header is cleared on each call, so callers that loop while it is
            // non-empty stop at the first response without a redirect.
            Location_Header = "";
            for (int i = 0; i < myHttpWebResponse.Headers.Count; i++)
            {
                if (myHttpWebResponse.Headers.Keys[i] == "Location") Location_Header = myHttpWebResponse.Headers[i];
            }


            myHttpWebResponse.Close();
            responseStream.Close();

            return results;
        }



        /// <summary>
        /// process pending dispatcher events
        /// </summary>
        static void DoEvents()
        {
            // The frame ends when the dispatcher reaches the background-priority callback, so all
            // pending work of higher priority, including rendering and input, runs first.
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke
                (DispatcherPriority.Background,
                new SendOrPostCallback(delegate(object arg)
                {
                    var f = arg as DispatcherFrame;
                    f.Continue = false;
                }), frame);
            Dispatcher.PushFrame(frame);
        }

        public void SendMessageToPanel(string message)
        {
            try
            {
                Panel.textBlock2.Text = message;
                // Eleven passes with 10 ms pauses give the panel time to repaint the text; any
                // failure, such as no panel yet, is ignored.
                for (int i = 0; i <= 10; i++)
                {
                    DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch { }

        }
        #endregion


        #region gmail connection - cookies jar account

        /// <summary>
        /// obsoleted function to connect
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        public void connect(string user, string pass)
        {
            TheCookies = new System.Net.CookieContainer();


            //on recupere le cookie sid via la headerlocation on suit le 302

            string URLAddress = "https://mail.google.com/mail/?";
            string source;
            source = requeter(URLAddress, "GET", "", TheCookies, false);



            // Redirects are followed by hand because requeter turns off automatic redirects here,
            // so each hop's cookies land in TheCookies.
            while (Location_Header != "")
            {
                URLAddress = Location_Header;
                Location_Header = "";
                source = requeter(URLAddress, "GET", "", TheCookies, false);
            }


            URLAddress = "https://accounts.google.com/_/signin/sl/lookup";

             string PostStr = "[\"" + user + "\",null,[],null,\"FR\",null,null,2,false,true,[null,null,[2,1,null,1,\"https://accounts.google.com/ServiceLogin?service=mail&passive=true&rm=false&continue=https://mail.google.com/mail/&ss=1&scc=1&ltmpl=default&ltmplcache=2&emr=1&osid=1\",null,[],4],1,[null,null,[]],null,null,null,true],\"" + user + "\"]";

            PostStr =  "continue=https%3A%2F%2Fmail.google.com%2Fmail%2F&service=mail&rm=false&ltmpl=default&scc=1&ss=1&osid=1&emr=1&f.req=" + Uri.EscapeDataString(PostStr) + "&gmscoreversion=undefined&checkConnection=youtube%3A420%3A1&checkedDomains=youtube&pstMsg=1&";
       
       
            source = requeter(URLAddress, "POST", PostStr, TheCookies, false);
            
            string gCookieSid = source.Split('"').GetValue(3).ToString();


            //(challenge avec couple compte/pass)
            URLAddress = "https://accounts.google.com/_/signin/sl/challenge?";

            string PostStr2 = "[\"" + gCookieSid + "\",null,1,null,[1,null,null,null,[\"" + pass + "\",null,true]],[null,null,[2,1,null,1,\"https://accounts.google.com/ServiceLogin?passive=true&continue=https%3A%2F%2Fwww.youtube.com%2Fsignin%3Fnext%3D%252F%26action_handle_signin%3Dtrue%26hl%3Den%26app%3Ddesktop%26feature%3Dsign_in_button&hl=en&service=youtube&uilel=3&requestPath=%2FServiceLogin&Page=PasswordSeparationSignIn\",null,[],4],1,[null,null,[]],null,null,null,true]]";

            PostStr = "continue=https%3A%2F%2Fmail.google.com%2Fmail%2F&service=mail&rm=false&ltmpl=default&scc=1&ss=1&osid=1&emr=1&f.req=" + Uri.EscapeDataString(PostStr2) + "&gmscoreversion=undefined&checkConnection=youtube%3A822%3A1&checkedDomains=youtube&pstMsg=1&";

            source = requeter(URLAddress, "POST", PostStr, TheCookies, false);


            source = source.Remove(0, source.IndexOf("https://"));

            source = source.Substring(0, source.IndexOf('"'));

            source = source.Replace("\\u003d", "=").Replace("\\u0026", "&");

            URLAddress = source;
            source = requeter(URLAddress, "GET", PostStr, TheCookies, false);


            while (Location_Header != "")
            {
                URLAddress = Location_Header;
                Location_Header = "";
                source = requeter(URLAddress, "GET", "", TheCookies, false);
            }




            source = source.Remove(0, source.IndexOf("GLOBALS=["));

            SessionKey = source.Split('"').GetValue(11).ToString();

            return;






        }

        #endregion

        #region BigStuff

        public void store(string name, string content)
        {
            config.Write(name, content);
            config.Persist();

        }

        public string GetProcessorID()
        {
            string r = "";
            const string query = "SELECT ProcessorId FROM Win32_Processor";
            var mos = new System.Management.ManagementObjectSearcher(query);
            // Only the first processor returned is used; with none, the result is an empty string.
            foreach (System.Management.ManagementBaseObject mo in mos.Get())
            {
                r = (string)mo["ProcessorId"];
                break;
            }
            return r;
        }

        public static string Encrypt(string originalString)
        {
            // Null or empty input throws instead of giving an empty ciphertext.
            if (String.IsNullOrEmpty(originalString))
            {
                throw new ArgumentNullException
                       ("The string which needs to be encrypted can not be null.");
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write);
            StreamWriter writer = new StreamWriter(cryptoStream);
            writer.Write(originalString);
            writer.Flush();
            cryptoStream.FlushFinalBlock();
            writer.Flush();
            // GetBuffer can be longer than the data written, so only Length bytes are encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        public static string Decrypt(string cryptedString)
        {
            // Null or empty input throws; input that is not Base64 throws from FromBase64String.
            if (String.IsNullOrEmpty(cryptedString))
            {
                throw new ArgumentNullException
                   ("The string which needs to be decrypted can not be null.");
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cryptoStream);
            return reader.ReadToEnd();

        }

        #endregion

    
        public MainWindow()
        {
            
            
            InitializeComponent();

 

            GetCredential();

            // Create Gmail API service.
            service = new GmailService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = ApplicationName,
            });

            // Request for user's mailbox folders list.
            UsersResource.LabelsResource.ListRequest listRequest = service.Users.Labels.List("me");
            IList<Label> labels = listRequest.Execute().Labels;
            if (labels != null && labels.Count > 0)
            {
                foreach (var item in labels)
                {
                    // TRASH is left out of the list, since threads are moved there.
                    if (item.Name != "TRASH") combo_folder_list.Items.Add(item.Name);
                 //   containerItems adding the labels to the combobox

                }
                // ALL is not a real label; Button_Go_Click treats it as no label filter.
                combo_folder_list.Items.Add("ALL");
     
     
            combo_folder_list.SelectedItem = "INBOX";
           }




            try
            {
                UsersResource.GetProfileRequest userprofile = service.Users.GetProfile("me");
                label2.Content = userprofile.Execute().EmailAddress;
            }
            catch { }


            #region Load Configs

            config = ConfigurationManager.GetConfigurationManager("Fenrenix");


            // A missing or unparsable setting leaves the control at its XAML default.
            try
            {
                textBox3.Text = config.Read("sound");
                checkBox1.IsChecked = Convert.ToBoolean(config.Read("sound_ok"));
                 
            }
            catch { }

           
                try
                {
                    checkBox3.IsChecked = Convert.ToBoolean(config.Read("Auto"));
                }
                catch { }


            try
            {
                //remember delay
                if (config.Read("timing") != "") textBox2.Text = config.Read("timing"); else textBox2.Text = "5";

                // The advanced features unlock only when the stored serial matches the one derived
                // from this machine's processor id, so a serial from another machine does not
                // match.
                if (config.Read("Serial") == Serial.MakePassword(GetProcessorID(), "311"))
                {
                    advanced = true;
                    button4.IsEnabled = false;
                }
                else advanced = false;

                //remember start with windows
                string startupfolderpath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                if (System.IO.File.Exists(startupfolderpath + "\\Fenrenix.lnk")) checkBox2.IsChecked = true;

            }
            catch { }
            #endregion




          



            #region Launch ticks
            CheckTimer = new System.Windows.Threading.DispatcherTimer();
            CheckTimer.Tick += new EventHandler(CheckTimer_Tick);
            //pour le debuggage    
            CheckTimer.Interval = new TimeSpan(0, 0, 20);
            CheckTimer.Start();
            #endregion
        }

// manage interval
        private void CheckTimer_Tick(object sender, EventArgs e)
        {

            try
            {
                // The interval box is in minutes; an empty or non-numeric value falls back to 2
                // minutes.
                CheckTimer.Interval = new TimeSpan(0, Convert.ToInt32(textBox2.Text), 0);
            }
            catch
            {
                CheckTimer.Interval = new TimeSpan(0, 2, 0);// en cas d'erreur
            }
            button2_Click(null, null);

        }


        #region Windows events
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(inbox_infos());
        }

        //set WIN7 tools icon by number
        private void seticon(string num)
        {
            int width = 20;
            int height = 20;
            RenderTargetBitmap rtb = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            ContentControl Icon = new ContentControl();

            // C marks a check in progress and E a failed check; neither parses as a number, so the
            // numeric branch below throws and is ignored.
            if(num=="C")
            {
            Icon.ContentTemplate = (DataTemplate)this.Resources["OverlayIconC"];   
            }

                     if(num=="E")
            {
            Icon.ContentTemplate = (DataTemplate)this.Resources["OverlayIconE"];   
            }

                
            try
            {
            // Counts under 10 use the normal font, two digits a smaller one, and over 99 the smallest
            // so three digits fit in the 20 pixel badge.
            if (Convert.ToInt32(num) < 10) Icon.ContentTemplate = (DataTemplate)this.Resources["OverlayIconS"];
            if (Convert.ToInt32(num) > 9) Icon.ContentTemplate = (DataTemplate)this.Resources["OverlayIconM"];
            if (Convert.ToInt32(num) > 99) Icon.ContentTemplate = (DataTemplate)this.Resources["OverlayIconL"];
            }
            catch { }      
                      
            Icon.Content = num;
            // The control is never added to the visual tree, so it must be arranged by hand before
            // rendering.
            Icon.Arrange(new Rect(0, 0, width, height));
            rtb.Render(Icon);
            this.TaskbarItemInfo.Overlay = rtb;
        }

        // do the main job
        private void check()
        {

            //info gmail
            seticon("C");
            string[,] array2;
            string[,] result = parse_infos(inbox_infos());
            if (result == null)
            {
                seticon("E");
                return;
            }
            // The feed count is read from row 0, column 1, so the header fields parsed before the
            // first entry must keep that position; a non-numeric value such as an empty feed field
            // leaves the badge on whatever template seticon falls back to.
            seticon(result[0, 1]);
            // Only the header row means the feed listed no entries; the badge is already set, so
            // nothing else happens.
            if (result.GetLength(0) == 1) return; //check if no mail

            // On the first run, or after a force check, nothing has been notified yet, so every
            // entry counts as new.
            if (notified == null)
            {
             
                notified = remove1stline(result);
                array2 = remove1stline(result);
            }
            else
            {
                // New entries are the feed rows whose column 5 does not appear in column 5 of any
                // row already notified.
                array2 = compare(remove1stline(result), notified);
                // The merged list is fixed at 15 columns; copies beyond that are dropped by the
                // empty catch blocks below.
                string[,] array3 = new string[array2.GetLength(0) + notified.GetLength(0), 15];

                for (int i = 0; i < notified.GetLength(0); i++)
                {
                    for (int j = 0; j < notified.GetLength(1); j++)
                    {
                        try
                        {
                            array3[i, j] = notified[i, j];
                        }
                        catch { }
                    }
                }

                // New rows are appended after the old ones, so notified only grows until a force
                // check clears it.
                for (int i = notified.GetLength(0); i < array3.GetLength(0); i++)
                {
                    for (int j = 0; j < array2.GetLength(1); j++)
                    {
                        try
                        {
                            array3[i,j] = array2[i - notified.GetLength(0), j];
                        }
                        catch { }
                    }
                }

                notified = array3;
            }
            // No new entries means no sound and no popup, though the badge was still refreshed
            // above.
            if (array2.GetLength(0) == 0) return;

            //si besoin on joue le son
            if ((bool)checkBox1.IsChecked)
            {
                SoundPlayer simpleSound = new SoundPlayer();
                try
                {
                    simpleSound.SoundLocation = textBox3.Text;
                    simpleSound.Play();
                }
                catch { }
            }

            //panel start
            if (Panel != null)
            {
                // The previous popup slides down one pixel every 2 ms before it closes, so a
                // 228-pixel panel takes about half a second.
                for (int i = 0; i < Panel.Height; i++) // <= loop with int as a counter
                {
                    System.Threading.Thread.Sleep(2);
                    Panel.Top = SystemParameters.WorkArea.BottomRight.Y - Panel.Height + i;
                }
                Panel.Close();
            }
            Panel = new panel();

           #region loading theme
         
           config = ConfigurationManager.GetConfigurationManager("Fenrenix");


            // Any missing or unparsable theme key ends the block; values already applied stay, and
            // only opacity and font size get defaults.
            try
            {

                Panel.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(config.Read("BGR")), Convert.ToByte(config.Read("BGG")), Convert.ToByte(config.Read("BGB"))));
                Panel.Opacity = Convert.ToDouble(config.Read("Opacity"));

                Panel.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(config.Read("FGR")), Convert.ToByte(config.Read("FGG")), Convert.ToByte(config.Read("FGB"))));
                Panel.textBlock1.FontFamily = new System.Windows.Media.FontFamily(config.Read("Font"));
                Panel.textBlock1.FontSize = Convert.ToDouble(config.Read("FontSize"));

                Panel.slider9.Value = Convert.ToDouble(config.Read("Zoom"));

            }
            catch {

                                Panel.Opacity = 0.9;
                                Panel.textBlock1.FontSize = 16;
                }



            // The sliders mirror the applied theme, which is either the stored one or the defaults
            // from the catch block; opacity is shown as a percentage, so 0.9 becomes 90.
            Brush BGcolors = Panel.Background;
            Panel.slider1.Value = ((SolidColorBrush)BGcolors).Color.R;
            Panel.slider2.Value = ((SolidColorBrush)BGcolors).Color.G;
            Panel.slider3.Value = ((SolidColorBrush)BGcolors).Color.B;
            Panel.slider4.Value = 100 * Panel.Opacity;


            Brush FGcolors = Panel.Foreground;
            Panel.slider5.Value = ((SolidColorBrush)FGcolors).Color.R;
            Panel.slider6.Value = ((SolidColorBrush)FGcolors).Color.G;
            Panel.slider7.Value = ((SolidColorBrush)FGcolors).Color.B;


            Panel.slider8.Value = Panel.textBlock1.FontSize;





            #endregion





            // fill the panel

            Panel.Panelsdatas = array2;

            Panel.count = (array2.GetLength(0)).ToString();
            Panel.fullcount = result[0, 1];








            //nouveau panel if any
            Panel.Width = SystemParameters.WorkArea.Width * Panel.slider9.Value / 4;
            // Width is a quarter of the work area scaled by the zoom slider, and height keeps a
            // 2.1 ratio: a 1920-pixel work area at zoom 1 gives 480 by about 228.6.
            Panel.Height = Panel.Width / 2.1;
            Panel.Left = SystemParameters.WorkArea.BottomRight.X - Panel.Width;
            // The popup starts just below the visible work area and rises from there.
            Panel.Top = SystemParameters.WorkArea.BottomRight.Y;

          
            // The foreground window is saved before the topmost popup is shown and restored right
            // after, so the popup does not keep keyboard focus.
            int cur_foreground = GetForegroundWindow();

            Panel.Topmost = true;
         
            Panel.Show();

            SetForegroundWindow(new IntPtr(cur_foreground));

            // The popup rises 3 pixels every 2 ms until it is fully visible.
            for (int i = 0; i < Panel.Height; i = i + 3)
            {

                System.Threading.Thread.Sleep(2);
              
                Panel.Top = SystemParameters.WorkArea.BottomRight.Y - i;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {

            check();
        }


        //for security, delete credential before connect reset
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            
            // Every file in the credential store is deleted so GetCredential has to run the
            // browser authorisation again.
            DirectoryInfo di = new DirectoryInfo(credPath);

            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete(); 
            }

            GetCredential();
            // Create Gmail API service.
            service = new GmailService(new Google.Apis.Services.BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = ApplicationName,
            });

            try
            {
                UsersResource.GetProfileRequest userprofile = service.Users.GetProfile("me");
                label2.Content = userprofile.Execute().EmailAddress;
            }
            catch { }



            check();
        }



        //for advanced
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            SerialWindow = new SerialWin();
            SerialWindow.Show();

            return;
        }
        private void button5_Click(object sender, RoutedEventArgs e)
        {
            config.clear();
            textBox3.Text = "";
            checkBox1.IsChecked = false;
            try
            {
                string startupfolderpath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                System.IO.File.Delete(startupfolderpath + "\\Fenrenix.lnk");
            }
            catch { }
            checkBox2.IsChecked = false;
        }

        private void button6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SoundPlayer simpleSound = new SoundPlayer();

                // Set the SoundLocation property.
                simpleSound.SoundLocation = textBox3.Text;

                // Play the .wav file specified by the SoundLocation property.
                simpleSound.Play();
            }
            catch { }

        }
        private void textBox2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only digit characters are accepted as typed input.
            e.Handled = !Char.IsDigit(Convert.ToChar(e.Text));
        }

        private void button7_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.DefaultExt = ".wav";
            dlg.Filter = "Wave Files(*.wav)|*.wav";



            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name and display in a TextBox 
            if (result == true)
            {
                textBox3.Text = dlg.FileName;
                store("sound", textBox3.Text);

            }
        }
        #endregion

        #region Part2 Windows events
        private void checkBox1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseUp runs before the check box toggles, so IsChecked still holds the old
            // state and the opposite is stored.
            if ((bool)checkBox1.IsChecked) store("sound_ok", "false"); else store("sound_ok", "true");

        }
        private void textBox2_TextChanged(object sender, TextChangedEventArgs e)
        {
            store("timing", textBox2.Text);

        }

        #endregion

        #region events

        //traycloser
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Process[] processes = Process.GetProcessesByName("Fenrenix");
            // With a single running instance, closing only minimises the window; the window really
            // closes only when another instance is running too.
            if (processes.Length < 2)
            {
                e.Cancel = true;
                this.WindowState = WindowState.Minimized;

            }
            else
            {
                try
                {
                    Panel.Close();
                }
                catch { }
            }

        }

        #region Toolbar menu
        //Toolbar latest mail
        private void ThumbButtonInfo_Click_1(object sender, EventArgs e)
        {


        System.Diagnostics.Process.Start("http://mail.google.com/mail/#inbox");
            try
            {
                Panel.WpfSleep(2);
                Panel.button1_Click(null, null);
            }
            catch { }
        }



        private void ThumbButtonInfo_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://mail.google.com/mail/#compose");
            try
            {
                Panel.WpfSleep(2);
                Panel.button1_Click(null, null);
            }

            catch { }

        }

        private void Button_Go_Click(object sender, RoutedEventArgs e)
        {
            if (!advanced)
            {
                SerialWindow = new SerialWin();
                SerialWindow.Show();
            }
            else
            {
                        MessageBoxResult result = MessageBox.Show(Button_go.Content.ToString() + " ?", "Trash threads", MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {

                            var threadsResponse = new List<Google.Apis.Gmail.v1.Data.Thread>();

                            var request = service.Users.Threads.List("me");
                            //emails in a mailbox folder

                            //api requires search inputs in a lower-case 
                            string q;

                            // The search is written as a Gmail query: label:NAME followed by
                            // before:yyyy/MM/dd, formatted with the invariant culture so the
                            // slashes stay fixed.
                            if ((string)combo_folder_list.SelectedValue != "ALL") q = "label:" + combo_folder_list.SelectedValue + " ";
                            else q = "";

                            if (datepicker.SelectedDate != null)
                            q += "before:" + ((DateTime)datepicker.SelectedDate).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);

                            request.Q = q;
                            
                            // Pages are read until no next-page token remains, so every matching
                            // thread is collected before any is trashed.
                            do
                            { 
                                try{
                                //api requests 100 email-threads (at the most) each time
                                var response = request.Execute();
                                // A search that matches no thread answers with no thread list.
                                if (response.Threads != null) threadsResponse.AddRange(response.Threads);
                                request.PageToken = response.NextPageToken;
                            
                            
                                Console.WriteLine(Convert.ToString( threadsResponse.Count ));
                                Operation_text.Text = "retrieved threads " + Convert.ToString(threadsResponse.Count);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("An error occurred: " + ex.Message);
                                    // A failed page ends the run before any thread is trashed, and
                                    // the error takes the place of the progress.
                                    Operation_text.Text = "An error occurred: " + ex.Message;
                                    return;
                                }
                                
                            }while (!String.IsNullOrEmpty(request.PageToken));



                            // Threads are trashed one request at a time; DoEvents lets the
                            // progress text repaint between requests.
                            for (int i = 0; i < threadsResponse.Count; i++)
                            {
                                try
                                {
                                    service.Users.Threads.Trash("me", threadsResponse[i].Id).Execute();
                                }
                                catch (Exception ex)
                                {
                                    // A failed request stops the run with the error shown, not
                                    // with an exception out of the handler.
                                    Operation_text.Text = "An error occurred: " + ex.Message;
                                    return;
                                }
                                Console.WriteLine("trashing thread " + Convert.ToString(threadsResponse[i].Id));

                                Operation_text.Text = "trashing thread " + Convert.ToString(i+1) + " / " + Convert.ToString(threadsResponse.Count);
                        DoEvents(); 
                            
                            }
                            Operation_text.Text = ("Finished !");
                            MessageBox.Show("Done, don't forget to empty trash to regain space ;)");

                        }
               }



        }

        #endregion

        #endregion

        #region events launch

        private void Combo_folder_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The button caption is rebuilt from both the date and the folder whenever either
            // changes; the confirmation dialog repeats this caption.
            Button_go.Content = "Trash threads older than " + datepicker.SelectedDate.Value.Date.ToShortDateString() + " from " + combo_folder_list.SelectedValue;
        }

        private void Datepicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
           

         
            Button_go.Content = "Trash threads older than " + datepicker.SelectedDate.Value.Date.ToShortDateString() + " from " + combo_folder_list.SelectedValue;

        }
        #endregion

        #region "Windows 7 taskbar"
        // Windows 7 jumplist

        #region check functions
        private void ThumbButtonInfo_Click_2(object sender, EventArgs e)
        {
            check();
        }


        // jumplist force check (forget notified mails before)

        private void ThumbButtonInfo_Click_3(object sender, EventArgs e)
        {
            // Clearing the notified list makes every entry in the feed count as new again.
            notified = null;
            check();
        }
        #endregion
        // Windows 7 thing for start with windows
        private void checkBox2_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            // IsChecked still holds the state before this click, so a checked box means the user
            // is turning autostart off.
            if ((bool)checkBox2.IsChecked)
            {
                deleteShortcutFromStartup("Fenrenix");
            }
            else
            {
                appShortcutToStartup("Fenrenix");


            }



        }



        // pauseable check
        private void checkBox3_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseUp runs before the toggle, so the stored value is the inverse of the
            // current IsChecked.
            if ((bool)checkBox3.IsChecked) store("Auto", "false"); else store("Auto", "true");
        }
        #endregion






        #region credential functions
        public void GetCredential() {
            // client_secret.json is opened relative to the working directory, so starting from
            // another folder throws here.
            using (FileStream stream = new FileStream("client_secret.json", FileMode.Open, FileAccess.Read))
            {
                // An empty or missing store means this run will create the credential, so the save
                // path is shown once afterwards.
                bool bcredPathIsEmpty = false;
                try { if(!Directory.EnumerateFileSystemEntries(credPath).Any())bcredPathIsEmpty=true; } 
                catch{bcredPathIsEmpty=true;} 

                // The data store at credPath keeps the user's access and refresh tokens, and is filled automatically when the authorization flow completes for the first time.
                credential = GoogleWebAuthorizationBroker.AuthorizeAsync(GoogleClientSecrets.Load(stream).Secrets, Scopes, "user", CancellationToken.None, new FileDataStore(credPath, true)).Result;
                if(bcredPathIsEmpty)MessageBox.Show("Credential file saved to: " + credPath);
            }
        }

        #endregion




    }


}
