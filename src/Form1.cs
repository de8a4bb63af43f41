/*
 * Hosts a web page that drives the window through script. Once the top-level page finishes
 * loading, the form becomes ObjectForScripting, so the page can call the public methods Top_Most,
 * Move_Player, Change_Visible and Change_State. On load, check_update compares a downloaded
 * version text with the version field before the page is navigated. After that, a 200 ms timer
 * polls the cursor and calls the page's hover functions. The form_state field, set by
 * Change_State, controls which hover function fires.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

namespace Fixed_Player
{
    public partial class Form1 : Form
    {
        private const int window_width = 300;
        private const int window_height = 180;

        public Form1()
        {
            InitializeComponent();

        }

        // window position of player
        public void Top_Most(string status)
        {
            
            // Any value other than "yes", including null, clears TopMost and also minimizes the
            // window.
            if(status == "yes")
            {
                TopMost = true;
            }
            else
            {
                TopMost = false;
                WindowState = FormWindowState.Minimized;
            }

        }

        // move window position
        public void Move_Player()
        {
           
            // Each call moves the window to the next corner: 1 bottom-left, 2 top-left, 3
            // top-right, 4 bottom-right, then back to 1.
            switch (player_position)
            {
                case 1:

                    Left = 1;
                    // For a screen 1080 pixels high, Top is 1080 - 180 - 40 - 1 = 859.
                    Top = Screen.PrimaryScreen.Bounds.Height - window_height - 40 - 1;

                    player_position = 2;
                    break;
                case 2:

                    Left = 1;
                    Top = 1;

                    player_position = 3;
                    break;
                case 3:

                    Left = Screen.PrimaryScreen.Bounds.Width - window_width - 1;
                    Top = 1;
                    player_position = 4;

                    break;
                case 4:

                    Left = Screen.PrimaryScreen.Bounds.Width - window_width - 1;

                    Top = Screen.PrimaryScreen.Bounds.Height - window_height - 40 - 1;

                    player_position = 1;
                    break;
            }
        }

        // Visible status
        public void Change_Visible(string status)
        {
            // Any value other than "hide" makes the form visible.
            if(status == "hide")
            {
                Visible = false;
            } else
            {
                Visible = true;
            }
        }

        // Change window state
        public void Change_State(string state)
        {
            IntPtr pHandle = GetCurrentProcess();
            // Passing -1 for both the minimum and maximum size asks Windows to trim the process
            // working set.
            SetProcessWorkingSetSize(pHandle, (IntPtr)(-1), (IntPtr)(-1));

            // Any state other than "normal" switches to the borderless 300x180 always-on-top
            // layout.
            if (state == "normal")
            {
                FormBorderStyle = FormBorderStyle.FixedSingle;
                TopMost = false;

                Width = 790;
                Height = 450;
                Left = 100;
                Top = 100;

                form_state = 1;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
                TopMost = true;

                Width = window_width;
                Height = window_height;
                Left = Screen.PrimaryScreen.Bounds.Width - window_width;
                Top = Screen.PrimaryScreen.Bounds.Height - window_height - 40;

                form_state = 2;
            }
        }

        // hover on mouse
        private bool mouse_entered = false;
        private Timer timer1;
        private void timer1_Tick(object sender, EventArgs e)
        {
            Point formCoordinates = PointToClient(Cursor.Position);
            bool currently = ClientRectangle.Contains(formCoordinates);
            // Script is invoked only when the hover state changes, not on every tick.
            if (currently != mouse_entered)
            {
                mouse_entered = currently;
                // Leaving the window always calls player_hover_2. Entering it calls player_hover_2
                // as well while form_state is 1.
                if (currently && form_state == 2)
                {
                    webBrowser1.Document.InvokeScript("player_hover_1");
                }
                else
                {
                    webBrowser1.Document.InvokeScript("player_hover_2");
                }
            }
        }

        //
        // time
        //
        public static string UnixTimestamp()
        {
            // "hh" is a 12-hour hour, so 14:05:09 gives a value ending in 020509.
            return DateTime.Now.ToString("yyyyMMddhhmmss");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // This runs synchronously before navigation. If the user accepts the update, the
            // process exits and the page is never loaded.
            check_update();

            webBrowser1.Navigate("http://player-site.example/?show=1&ref="+UnixTimestamp());
        }


        public void check_update()
        {
            // Any download or parse failure is swallowed, and startup continues.
            try
            {
                using WebClient client = new WebClient();
                String content = client.DownloadString(new Uri("http://player-site.example/version.txt"));
                // Any response text that differs from the version digits, even by whitespace,
                // triggers the prompt.
                if (content != version.ToString())
                {
                    DialogResult dialogResult = MessageBox.Show("The new version is available, do you want to download?", "New FixedPlayer", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start("http://player-site.example");
                        System.Environment.Exit(0);
                    }
                }
            }
            catch (Exception)
            {

            }          
        }

        // handle event
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted also fires for frames. Only the top-level document's URL matches
            // webBrowser1.Url.
            if (e.Url.Equals(webBrowser1.Url))
            {
                webBrowser1.ObjectForScripting = this;

                // poll mouse hover
                timer1?.Dispose();
                // Any earlier timer is disposed first, so reloading the page does not stack
                // pollers.
                timer1 = new Timer();
                timer1.Interval = 200; // 200 means 0,2 second
                timer1.Tick += new EventHandler(timer1_Tick);
                timer1.Enabled = true;
            }        
        }

    }
}
