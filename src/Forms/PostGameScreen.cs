/*
 * A results panel for a finished guessing session. Callers set the right count, the wrong count
 * and the missed elements, each through its own method, and the panel turns them into label text
 * and list rows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ElneNex.Forms
{
    /// <summary>
    /// The scoreboard shown when a session ends: the number right, the number wrong and the
    /// missed elements.
    /// </summary>
    public class PostGameScreen : UserControl
    {
        private Label labelMatches;
        private Label labelMismatches;
        private Label labelMissed;
        private ListBox listBoxMissed;

        public PostGameScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the number of right answers.
        /// </summary>
        public void SetMatchCount(int count)
        {
            labelMatches.Text = "Right: " + count;
        }

        /// <summary>
        /// Shows the number of wrong answers.
        /// </summary>
        public void SetMismatchCount(int count)
        {
            labelMismatches.Text = "Wrong: " + count;
        }

        /// <summary>
        /// Lists the missed elements, name and symbol, in the order given.
        /// </summary>
        public void ListElements(IEnumerable<Element> elements)
        {
            // Clearing first lets a repeated call replace the list rather than add to it, and an
            // empty sequence leaves it blank.
            listBoxMissed.Items.Clear();
            foreach (Element element in elements)
            {
                listBoxMissed.Items.Add(element.Name + " (" + element.Symbol + ")");
            }
        }

        private void InitializeComponent()
        {
            labelMatches = new Label();
            labelMismatches = new Label();
            labelMissed = new Label();
            listBoxMissed = new ListBox();
            SuspendLayout();
            // labelMatches
            labelMatches.Font = new Font("Verdana", 15.75f);
            labelMatches.ForeColor = Color.ForestGreen;
            labelMatches.Location = new Point(12, 8);
            labelMatches.Name = "labelMatches";
            labelMatches.Size = new Size(187, 32);
            labelMatches.TabIndex = 0;
            labelMatches.Text = "Right: 0";
            // labelMismatches
            labelMismatches.Font = new Font("Verdana", 15.75f);
            labelMismatches.ForeColor = Color.IndianRed;
            labelMismatches.Location = new Point(205, 8);
            labelMismatches.Name = "labelMismatches";
            labelMismatches.Size = new Size(187, 32);
            labelMismatches.TabIndex = 1;
            labelMismatches.Text = "Wrong: 0";
            // labelMissed
            labelMissed.Font = new Font("Verdana", 9f);
            labelMissed.Location = new Point(12, 44);
            labelMissed.Name = "labelMissed";
            labelMissed.Size = new Size(380, 18);
            labelMissed.TabIndex = 2;
            labelMissed.Text = "Missed elements:";
            // listBoxMissed
            listBoxMissed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBoxMissed.Font = new Font("Verdana", 9.75f);
            listBoxMissed.IntegralHeight = false;
            listBoxMissed.Location = new Point(12, 65);
            listBoxMissed.Name = "listBoxMissed";
            listBoxMissed.Size = new Size(380, 186);
            listBoxMissed.TabIndex = 3;
            // PostGameScreen
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(listBoxMissed);
            Controls.Add(labelMissed);
            Controls.Add(labelMismatches);
            Controls.Add(labelMatches);
            Name = "PostGameScreen";
            Size = new Size(402, 262);
            ResumeLayout(false);
        }
    }
}
