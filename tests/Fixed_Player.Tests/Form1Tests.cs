/*
 * Drives Form1 through its public members and checks window bounds, border style, topmost state,
 * visibility and the update prompt. Site points the default web proxy at a loopback port, so the
 * form's web requests reach a local listener, or reach nothing when given null. DialogDuring wraps
 * a call and answers any "New FixedPlayer" dialog it opens, so the update tests need no user.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Fixed_Player.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Read once when the class loads; the expected mini bounds are derived from it.
        /// </summary>
        private static Rectangle screen = Screen.PrimaryScreen.Bounds;

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, and stopping at once frees that
            // port for Site to use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // The player's site for one test: it answers every request with the version given,
        // or, for null, nothing listens (the site unreachable).
        private static HttpListener Site(string version)
        {
            int port = FreePort();
            // Every request through the default proxy now goes to this port, whatever host it
            // names; with nothing listening there, the request fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
            if (version == null)
            {
                return null;
            }
            HttpListener listener = new HttpListener();
            // The + prefix accepts any host name, since proxied requests carry the target's full
            // address.
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            // Answers on a background thread so that the test thread stays free to run the form.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(version);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }

        // Runs the call; a dialog it opens is noted and answered No.
        private static string DialogDuring(Action call)
        {
            string caption = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            // A Forms timer ticks only while messages are pumped, which a modal dialog does during
            // the call; setting DialogResult closes that dialog.
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == "New FixedPlayer")
                    {
                        caption = open.Text;
                        open.DialogResult = DialogResult.No;
                    }
                }
            };
            timer.Start();
            call();
            timer.Stop();
            // Null when no such dialog opened.
            return caption;
        }

        private static Form1 Shown()
        {
            // The site is unreachable, so showing the form opens no update prompt.
            Site(null);
            Form1 form = new Form1();
            form.Show();
            // Processes the messages queued by Show before the test reads the form.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void Start_ShowsTheTitledWindowWithItsIcon()
        {
            using (Form1 form = Shown())
            {
                Assert.True(form.Visible);
                Assert.Equal("Fixed Player", form.Text);
                Assert.Equal(16, form.Icon.Width);
            }
        }

        [Fact]
        public void ChangeState_MiniAndNormal()
        {
            using (Form1 form = Shown())
            {
                form.Change_State("mini");
                Assert.Equal(new Rectangle(screen.Width - 300, screen.Height - 180 - 40, 300, 180), form.Bounds);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.True(form.TopMost);

                form.Change_State("normal");
                Assert.Equal(new Rectangle(100, 100, 790, 450), form.Bounds);
                Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
                Assert.False(form.TopMost);
            }
        }

        [Fact]
        public void MovePlayer_WalksTheFourCornersAndStartsOver()
        {
            using (Form1 form = Shown())
            {
                form.Change_State("mini");
                // On a 1920x1080 screen the mini window sits at 1620,860, so right is 1619 and
                // bottom is 859.
                int right = screen.Width - 300 - 1;
                int bottom = screen.Height - 180 - 40 - 1;
                // Four moves visit bottom-left, top-left, top-right and bottom-right, and the
                // fifth returns to bottom-left.
                Point[] corners = { new Point(1, bottom), new Point(1, 1), new Point(right, 1), new Point(right, bottom), new Point(1, bottom) };
                foreach (Point corner in corners)
                {
                    form.Move_Player();
                    Assert.Equal(corner, form.Location);
                }
            }
        }

        [Fact]
        public void TopMost_YesOrElse()
        {
            using (Form1 form = Shown())
            {
                form.Top_Most("yes");
                Assert.True(form.TopMost);
                form.Top_Most("no");
                Assert.False(form.TopMost);
            }
        }

        [Fact]
        public void ChangeVisible_HideOrShow()
        {
            using (Form1 form = Shown())
            {
                form.Change_Visible("hide");
                Assert.False(form.Visible);
                form.Change_Visible("show");
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void CheckUpdate_OffersANewerVersionAndGoesOnWhenAnsweredNo()
        {
            using (HttpListener site = Site("3"))
            using (Form1 form = new Form1())
            {
                // These tests treat 3 as newer than the form's version; showing the form runs the
                // check, and answering No must leave the form visible.
                Assert.Equal("New FixedPlayer", DialogDuring(form.Show));
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void CheckUpdate_AsksNothingForTheSameVersionOrAnUnreachableSite()
        {
            using (Form1 form = new Form1())
            {
                using (HttpListener site = Site("2"))
                {
                    // These tests treat 2 as the form's own version, so no prompt is expected.
                    Assert.Null(DialogDuring(form.check_update));
                }
                // Points the proxy at a port nobody listens on; a failed check must also ask
                // nothing.
                Site(null);
                Assert.Null(DialogDuring(form.check_update));
            }
        }
    }
}
