/*
 * Fixed-size window that holds one PreGameScreen filling its client area. SetElements passes the
 * element array straight to that screen, so it only works after the constructor has created the
 * screen.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElneNex.Forms
{
    public class GuessTheElementForm : Form
    {
        private IContainer components;
        private PreGameScreen preGameScreen;

        public void SetElements(Element[] elements)
        {
            preGameScreen.SetElements(elements);
        }

        public GuessTheElementForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GuessTheElementForm));
            preGameScreen = new PreGameScreen();
            SuspendLayout();
            // preGameScreen
            preGameScreen.Dock = DockStyle.Fill;
            preGameScreen.Location = new Point(0, 0);
            preGameScreen.Name = "preGameScreen";
            preGameScreen.Size = new Size(396, 238);
            preGameScreen.TabIndex = 0;
            // GuessTheElementForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(396, 238);
            Controls.Add(preGameScreen);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GuessTheElementForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Guess The Element";
            ResumeLayout(false);
        }
    }
}
