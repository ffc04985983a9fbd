/*
 * A docked window for testing a serial port by hand. A property grid edits the SerialPort
 * settings, and a toggle button opens or closes the port. Three inputs send data: text with
 * escaped control codes, live keystrokes, or numeric character codes. Incoming data is read on the
 * port's event thread and passed to the UI through ShowReceived. The grid is locked while the port
 * is open, and receiving is switched on at load by checking chkReceive.
 */
using TelreTia.Common.UIControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace Weighing_System
{
	public class CommunicationTest : Content
	{
		private IContainer components = null;

		private PropertyGrid propertyGrid1;

		private SerialPort serialPort;

		private CheckBox checkBox2;

		private GroupBox groupBox1;

		private GroupBox groupBox2;

		private GroupBox groupBox3;

		private CheckBox chkReceive;

		private TextBox txtReceived;

		private Button btnSendChar;

		private Label label4;

		private TextBox txtChar;

		private Label label2;

		private TextBox txtSend2;

		private Label label1;

		private Button btnSendWithoutCR;

		private TextBox txtSend1;

		private Button btnClear;

		private Button btnCopy;

		private ToolTip tt;

		public CommunicationTest()
		{
			this.InitializeComponent();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			this.txtReceived.Clear();
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			if (this.txtReceived.Text.Length > 0)
			{
				Clipboard.SetText(this.txtReceived.Text);
			}
		}

		private void btnSendChar_Click(object sender, EventArgs e)
		{
			try
			{
				// txtChar holds comma-separated decimal codes, so "2,65" writes STX and then 'A'.
				// Empty pieces, as in "2,,65" or a trailing comma, are skipped. A non-numeric
				// piece throws and ends the loop, but codes before it have already been sent.
				string[] strArrays = this.txtChar.Text.Split(new char[] { ',' });
				for (int i = 0; i < strArrays.Length; i++)
				{
					string str = strArrays[i];
					if (!string.IsNullOrEmpty(str))
					{
						this.serialPort.Write(Convert.ToChar(Convert.ToInt32(str)).ToString());
					}
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void btnSendWithoutCR_Click(object sender, EventArgs e)
		{
			try
			{
				char stx = Convert.ToChar(2);
				char etx = Convert.ToChar(3);
				char cr = Convert.ToChar(13);
				char lf = Convert.ToChar(10);
				char enq = Convert.ToChar(5);
				char tab = Convert.ToChar(9);
				char dc1 = Convert.ToChar(17);
				char dc2 = Convert.ToChar(18);
				// Tokens are turned into control characters, then split on <WAIT>. For example,
				// "<STX>12<WAIT><ETX>" gives two writes. Each write is followed by a 500 ms sleep
				// on the UI thread, which freezes the window. Matching is case-sensitive.
				string[] strArrays = this.txtSend1.Text.Replace("<STX>", stx.ToString()).Replace("<ETX>", etx.ToString()).Replace("<CR>", cr.ToString()).Replace("<LF>", lf.ToString()).Replace("<ENQ>", enq.ToString()).Replace("<TAB>", tab.ToString()).Replace("<DC1>", dc1.ToString()).Replace("<DC2>", dc2.ToString()).Split(new string[] { "<WAIT>" }, StringSplitOptions.None);
				// When the port is closed, nothing is sent and no message is shown.
				if (this.serialPort.IsOpen)
				{
					for (int i = 0; i < strArrays.Length; i++)
					{
						string str = strArrays[i];
						this.serialPort.Write(str);
						Thread.Sleep(500);
					}
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void chkReceive_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkReceive.Checked)
			{
				// Each toggle adds or removes one subscription. Load sets Checked to true, which
				// subscribes the handler once.
				this.serialPort.DataReceived += new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
				return;
			}
			this.serialPort.DataReceived -= new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Opening happens on the UI thread, while closing is handed to a worker thread
				// running ClosePort. The grid is disabled while the port is open.
				if (this.checkBox2.Checked)
				{
					this.serialPort.Open();
					this.checkBox2.Text = "Close port";
					this.propertyGrid1.Enabled = false;
				}
				else
				{
					(new Thread(new ThreadStart(this.ClosePort))).Start();
					this.checkBox2.Text = "Open port";
					this.propertyGrid1.Enabled = true;
				}
			}
			catch (Exception exception)
			{
				// The handler is detached so that resetting Checked after a failed open or close
				// does not re-enter this method.
				this.checkBox2.CheckedChanged -= new EventHandler(this.checkBox2_CheckedChanged);
				this.checkBox2.Checked = false;
				this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
				MessageBox.Show(exception.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void ClosePort()
		{
			// This runs on a worker thread, and any error while discarding buffers or closing is
			// ignored.
			if (this.serialPort.IsOpen)
			{
				try
				{
					this.serialPort.DiscardInBuffer();
					this.serialPort.DiscardOutBuffer();
					this.serialPort.Close();
				}
				catch
				{
				}
			}
		}

		private void CommunicationTest_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The handler is unsubscribed first, so no further data is appended to a form that is
			// closing.
			this.serialPort.DataReceived -= new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
			(new Thread(new ThreadStart(this.ClosePort))).Start();
			AppLibrary.MainDockManager.FindForm().BringToFront();
		}

		private void CommunicationTest_Load(object sender, EventArgs e)
		{
			this.chkReceive.Checked = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.propertyGrid1 = new PropertyGrid();
			this.serialPort = new SerialPort(this.components);
			this.checkBox2 = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.btnSendChar = new Button();
			this.label4 = new Label();
			this.txtChar = new TextBox();
			this.label2 = new Label();
			this.txtSend2 = new TextBox();
			this.label1 = new Label();
			this.btnSendWithoutCR = new Button();
			this.txtSend1 = new TextBox();
			this.groupBox3 = new GroupBox();
			this.btnCopy = new Button();
			this.btnClear = new Button();
			this.chkReceive = new CheckBox();
			this.txtReceived = new TextBox();
			this.tt = new ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			base.SuspendLayout();
			this.propertyGrid1.Location = new Point(19, 19);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.SelectedObject = this.serialPort;
			this.propertyGrid1.Size = new Size(247, 367);
			this.propertyGrid1.TabIndex = 1;
			this.checkBox2.Appearance = Appearance.Button;
			this.checkBox2.Location = new Point(92, 415);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(116, 23);
			this.checkBox2.TabIndex = 14;
			this.checkBox2.Text = "Open port";
			this.checkBox2.TextAlign = ContentAlignment.MiddleCenter;
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			this.groupBox1.Controls.Add(this.propertyGrid1);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(282, 397);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Port settings";
			this.groupBox2.Controls.Add(this.btnSendChar);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.txtChar);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.txtSend2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.btnSendWithoutCR);
			this.groupBox2.Controls.Add(this.txtSend1);
			this.groupBox2.Location = new Point(300, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(472, 109);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Send data";
			this.btnSendChar.Location = new Point(217, 69);
			this.btnSendChar.Name = "btnSendChar";
			this.btnSendChar.Size = new Size(55, 23);
			this.btnSendChar.TabIndex = 28;
			this.btnSendChar.Text = "Send";
			this.btnSendChar.UseVisualStyleBackColor = true;
			this.btnSendChar.Click += new EventHandler(this.btnSendChar_Click);
			this.label4.AutoSize = true;
			this.label4.Location = new Point(24, 74);
			this.label4.Name = "label4";
			this.label4.Size = new Size(94, 13);
			this.label4.TabIndex = 27;
			this.label4.Text = "Send as character";
			this.txtChar.Location = new Point(152, 71);
			this.txtChar.Name = "txtChar";
			this.txtChar.Size = new Size(59, 20);
			this.txtChar.TabIndex = 26;
			this.txtChar.Text = "2";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(122, 13);
			this.label2.TabIndex = 24;
			this.label2.Text = "Text to send as typing in";
			this.txtSend2.Location = new Point(152, 45);
			this.txtSend2.Name = "txtSend2";
			this.txtSend2.Size = new Size(59, 20);
			this.txtSend2.TabIndex = 23;
			this.txtSend2.TextChanged += new EventHandler(this.txtSend2_TextChanged);
			this.label1.AutoSize = true;
			this.label1.Location = new Point(24, 22);
			this.label1.Name = "label1";
			this.label1.Size = new Size(66, 13);
			this.label1.TabIndex = 22;
			this.label1.Text = "Text to send";
			this.tt.SetToolTip(this.label1, "<STX>\r\n<ETX>\r\n<CR>\r\n<LF>\r\n<ENQ>\r\n<TAB>");
			this.btnSendWithoutCR.Location = new Point(402, 17);
			this.btnSendWithoutCR.Name = "btnSendWithoutCR";
			this.btnSendWithoutCR.Size = new Size(55, 23);
			this.btnSendWithoutCR.TabIndex = 21;
			this.btnSendWithoutCR.Text = "Send";
			this.btnSendWithoutCR.UseVisualStyleBackColor = true;
			this.btnSendWithoutCR.Click += new EventHandler(this.btnSendWithoutCR_Click);
			this.txtSend1.Location = new Point(152, 19);
			this.txtSend1.Name = "txtSend1";
			this.txtSend1.Size = new Size(244, 20);
			this.txtSend1.TabIndex = 19;
			this.groupBox3.Controls.Add(this.btnCopy);
			this.groupBox3.Controls.Add(this.btnClear);
			this.groupBox3.Controls.Add(this.chkReceive);
			this.groupBox3.Controls.Add(this.txtReceived);
			this.groupBox3.Location = new Point(300, 127);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(472, 282);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Received data";
			this.btnCopy.Location = new Point(341, 253);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new Size(55, 23);
			this.btnCopy.TabIndex = 23;
			this.btnCopy.Text = "Copy";
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
			this.btnClear.Location = new Point(402, 253);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(55, 23);
			this.btnClear.TabIndex = 22;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			this.chkReceive.AutoSize = true;
			this.chkReceive.Location = new Point(350, 0);
			this.chkReceive.Name = "chkReceive";
			this.chkReceive.Size = new Size(107, 17);
			this.chkReceive.TabIndex = 15;
			this.chkReceive.Text = "Receive enabled";
			this.chkReceive.UseVisualStyleBackColor = true;
			this.chkReceive.CheckedChanged += new EventHandler(this.chkReceive_CheckedChanged);
			this.txtReceived.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.txtReceived.Location = new Point(6, 19);
			this.txtReceived.Multiline = true;
			this.txtReceived.Name = "txtReceived";
			this.txtReceived.ScrollBars = ScrollBars.Both;
			this.txtReceived.Size = new Size(451, 229);
			this.txtReceived.TabIndex = 11;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(784, 450);
			base.Controls.Add(this.groupBox3);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.checkBox2);
			this.DoubleBuffered = true;
			base.Name = "CommunicationTest";
			this.Text = "Communication test";
			base.TabText = "Communication test";
			base.Load += new EventHandler(this.CommunicationTest_Load);
			base.FormClosing += new FormClosingEventHandler(this.CommunicationTest_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			base.ResumeLayout(false);
		}

		private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			try
			{
				if (this.serialPort.IsOpen)
				{
					// ReadExisting returns only what is buffered now, so one reply may arrive over
					// several calls.
					string str = this.serialPort.ReadExisting();
					this.ShowReceived(str);
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		public void SetSize()
		{
			base.ContentWindow.FloatWindow.EnableFixedSize = true;
			base.ContentWindow.FloatWindow.FixedWindowSize = new Size(800, 488);
			// The window is centred on the main form using this content's current Width and
			// Height, not the fixed 800x488.
			base.ContentWindow.FloatWindow.Location = new Point((AppLibrary.MainDockManager.FindForm().Location.X + (AppLibrary.MainDockManager.FindForm().Width - base.Width) / 2), (AppLibrary.MainDockManager.FindForm().Location.Y + (AppLibrary.MainDockManager.FindForm().Height - base.Height) / 2));
		}

		private void ShowReceived(string received)
		{
			// On the port's event thread InvokeRequired is true, so the method re-calls itself
			// through Invoke. Errors from Invoke, for instance after the handle is gone, are
			// ignored.
			if (!base.InvokeRequired)
			{
				this.txtReceived.AppendText(received);
				return;
			}
			try
			{
				ShowReceivedCallback showReceivedCallback = new ShowReceivedCallback(this.ShowReceived);
				base.Invoke(showReceivedCallback, new object[] { received });
			}
			catch
			{
			}
		}

		private void txtSend2_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Each keystroke sends the whole box and then clears it, so typing sends one
				// character at a time. Detaching the handler stops the clear from sending an empty
				// string.
				this.serialPort.Write(this.txtSend2.Text);
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				this.txtSend2.TextChanged -= new EventHandler(this.txtSend2_TextChanged);
				this.txtSend2.Text = string.Empty;
				this.txtSend2.TextChanged += new EventHandler(this.txtSend2_TextChanged);
			}
		}

		private delegate void ShowReceivedCallback(string received);
	}
}
