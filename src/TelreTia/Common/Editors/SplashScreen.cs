using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The start-up window: the splash image with progress messages, the user and the replication mark.
    /// It is shown when made and repaints at once, since start-up runs before the message loop.
    /// The program closes it (Close or Done) when start-up is over.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly Label lblTitle;
        private readonly Label lblReplication;
        private readonly Label lblUser;
        private readonly Label lblMessage;

        public SplashScreen(TelreTiaApplications application)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(480, 300);
            BackColor = Color.White;
            BackgroundImageLayout = ImageLayout.Stretch;
            Text = "TelreTia " + application;

            lblTitle = NewLabel(DockStyle.Top, 60, new Font("Tahoma", 16F, FontStyle.Bold));
            lblTitle.Text = Text;
            lblMessage = NewLabel(DockStyle.Bottom, 24, new Font("Tahoma", 9F));
            lblUser = NewLabel(DockStyle.Bottom, 24, new Font("Tahoma", 9F, FontStyle.Bold));
            lblReplication = NewLabel(DockStyle.Bottom, 24, new Font("Tahoma", 9F));
            lblReplication.Text = "Replication subscriber";
            lblReplication.Visible = false;

            Controls.Add(lblTitle);
            Controls.Add(lblMessage);
            Controls.Add(lblUser);
            Controls.Add(lblReplication);

            Repaint();
        }

        public Image Splash
        {
            get { return BackgroundImage; }
            set
            {
                BackgroundImage = value;
                Repaint();
            }
        }

        public void ShowMessage(string message)
        {
            ShowText(lblMessage, message);
        }

        public void ShowUser(string userName)
        {
            ShowText(lblUser, "User: " + userName);
        }

        /// <summary>
        /// Shows whether the database is a replication subscriber.
        /// </summary>
        public void ShowReplication(bool subscriber)
        {
            lblReplication.Visible = subscriber;
            Repaint();
        }

        /// <summary>
        /// Start-up is over: the splash closes.
        /// </summary>
        public void Done()
        {
            Close();
        }

        private void ShowText(Label label, string text)
        {
            label.Text = text;
            Repaint();
        }

        private void Repaint()
        {
            if (!Visible)
                Show();
            Refresh();
            Application.DoEvents();
        }

        private static Label NewLabel(DockStyle dock, int height, Font font)
        {
            return new Label
            {
                AutoSize = false,
                BackColor = Color.Transparent,
                Dock = dock,
                Font = font,
                Height = height,
                TextAlign = ContentAlignment.MiddleCenter
            };
        }
    }
}
