/*
 * Loads the elements from Elements.ini beside the executable, makes one ElementCell per element
 * and places them as an 18-column periodic table that is refitted on each resize. Hovering a cell
 * sends its element to the info tile, the Bohr diagram and the group legend. Clicking a cell
 * selects it and opens its detail dialog. Hovering a group in either legend disables cells of
 * other groups.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ElneNex.Forms
{
    /// <summary>
    /// The main window: the periodic table of the elements read from Elements.ini, with the
    /// element tile, the group legend and the turning Bohr diagram above the transition metals.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The first atomic number of each period, and one past the last element.
        /// </summary>
        private static readonly int[] periodStarts = { 1, 3, 11, 19, 37, 55, 87, 119 };

        /// <summary>
        /// Stays null until the constructor has read the file, which MainForm_Resize checks before
        /// laying out.
        /// </summary>
        private readonly Element[] elements;
        private ElementCell selectedCell;
        private MenuStrip menuStrip;
        private ToolStripMenuItem menuItemGuessTheElement;
        private ElementInfoDisplay elementInfoDisplay;
        private ElementGroupDisplay elementGroupDisplay;
        private AnimatedBohrDiagram animatedBohrDiagram;
        private BottomGroupIndicator bottomGroupIndicator;

        public MainForm()
        {
            InitializeComponent();
            // The path is built from the application's base directory, so the file is found
            // whatever the working directory.
            elements = Element.Deserialize(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elements.ini")));
            foreach (Element element in elements)
            {
                ElementCell cell = new ElementCell { Element = element };
                cell.MouseEnter += cell_MouseEnter;
                cell.Click += cell_Click;
                Controls.Add(cell);
            }
            LayoutTable();
        }

        /// <summary>
        /// Gets the column (0 to 17) and row of an element: rows 0 to 6 are the periods, and the
        /// lanthanides and actinides take rows 7.5 and 8.5 below the table.
        /// </summary>
        private static PointF GetPlace(int atomicNumber)
        {
            // The period is the index of the first start past the number, minus one, so the number
            // must be 1 to 118. Example: 57 finds 87 at index 6, giving period 5, index 2 and
            // length 32.
            int period = Array.FindIndex(periodStarts, start => start > atomicNumber) - 1;
            int index = atomicNumber - periodStarts[period];
            int length = periodStarts[period + 1] - periodStarts[period];
            // Only the 32-long periods have an f-block. Their third to seventeenth members go
            // below the table, so 57 lands at column 2, row 7.5.
            if (length == 32 && index >= 2 && index <= 16)
            {
                return new PointF(index, period + 2.5f);
            }
            // Later members and each period's last one are right-aligned. For example, 72 gives 17
            // - (31 - 17) = 3, and helium (index 1, length 2) gives 17.
            if (index >= 2 || index == length - 1)
            {
                // Counted back from the noble gas in group 18.
                index = 17 - (length - 1 - index);
            }
            return new PointF(index, period);
        }

        /// <summary>
        /// Places every cell and the other controls in square cells fitted to the client size.
        /// </summary>
        private void LayoutTable()
        {
            const int margin = 10;
            int top = menuStrip.Bottom + margin;
            // The table needs 18 columns and 9.5 rows. At 1100 by 640 with a 24-pixel menu, top is
            // 34 and size is min(60, 62.7), so 60, and left becomes 10.
            int size = (int)Math.Min((ClientSize.Width - 2 * margin) / 18f, (ClientSize.Height - top - margin) / 9.5f);
            // A window too small for 4-pixel cells keeps its previous layout.
            if (size < 4) return;
            int left = (ClientSize.Width - 18 * size) / 2;
            // Each rectangle is 2 pixels short, so neighbouring cells keep a gap.
            Func<float, float, int, int, Rectangle> bounds = (column, row, columns, rows) => new Rectangle(
                left + (int)(column * size), top + (int)(row * size), columns * size - 2, rows * size - 2);

            foreach (ElementCell cell in Controls.OfType<ElementCell>())
            {
                PointF place = GetPlace(cell.Element.AtomicNumber);
                cell.Bounds = bounds(place.X, place.Y, 1, 1);
            }
            // The legend and displays fill gaps in the table. Column 2 of rows 5 and 6 is empty
            // once the lanthanides and actinides move down, and columns 2 to 11 of rows 0 to 2 sit
            // above the transition metals.
            bottomGroupIndicator.Bounds = bounds(2, 5, 1, 2);
            elementInfoDisplay.Bounds = bounds(2, 0, 3, 3);
            elementGroupDisplay.Bounds = bounds(5, 0, 4, 3);
            animatedBohrDiagram.Bounds = bounds(9, 0, 3, 3);
            ElementCell.AutoSizeText();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Resize can occur before the constructor has loaded elements and added cells, and
            // those calls are skipped.
            if (elements != null) LayoutTable();
        }

        private void cell_MouseEnter(object sender, EventArgs e)
        {
            ElementCell cell = (ElementCell)sender;
            elementInfoDisplay.ShowElement(cell.Element);
            animatedBohrDiagram.BackColor = cell.BackColor;
            animatedBohrDiagram.SetDiagram(cell.Element);
            elementGroupDisplay.IsolatedGroup = cell.Element.Group;
        }

        private void cell_Click(object sender, EventArgs e)
        {
            if (selectedCell != null) selectedCell.Selected = false;
            selectedCell = (ElementCell)sender;
            selectedCell.Selected = true;
            using (ElementInfoForm form = new ElementInfoForm(selectedCell.Element))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Disables every cell outside the hovered group; no group enables all.
        /// </summary>
        private void IsolateHoveredGroup(ElementGroup group)
        {
            foreach (ElementCell cell in ElementCell.AllCells)
            {
                // Cells whose element has group None stay disabled while any group is hovered.
                cell.Enabled = group == ElementGroup.None || cell.Element.Group == group;
            }
        }

        private void elementGroupDisplay_HoveredGroupChanged(object sender, EventArgs e)
        {
            IsolateHoveredGroup(elementGroupDisplay.HoveredGroup);
        }

        private void bottomGroupIndicator_HoveredGroupChanged(object sender, EventArgs e)
        {
            IsolateHoveredGroup(bottomGroupIndicator.HoveredGroup);
        }

        private void menuItemGuessTheElement_Click(object sender, EventArgs e)
        {
            using (GuessTheElementForm form = new GuessTheElementForm())
            {
                form.SetElements(elements);
                form.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            menuItemGuessTheElement = new ToolStripMenuItem();
            elementInfoDisplay = new ElementInfoDisplay();
            elementGroupDisplay = new ElementGroupDisplay();
            animatedBohrDiagram = new AnimatedBohrDiagram();
            bottomGroupIndicator = new BottomGroupIndicator();
            menuStrip.SuspendLayout();
            SuspendLayout();
            // menuStrip
            menuStrip.BackColor = Color.FromArgb(45, 45, 45);
            menuStrip.Items.AddRange(new ToolStripItem[]
            {
                menuItemGuessTheElement
            });
            menuStrip.Location = new Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new Size(1100, 24);
            menuStrip.TabIndex = 0;
            // menuItemGuessTheElement
            menuItemGuessTheElement.ForeColor = Color.White;
            menuItemGuessTheElement.Name = "menuItemGuessTheElement";
            menuItemGuessTheElement.Size = new Size(120, 20);
            menuItemGuessTheElement.Text = "Guess The Element";
            menuItemGuessTheElement.Click += menuItemGuessTheElement_Click;
            // elementInfoDisplay
            elementInfoDisplay.Name = "elementInfoDisplay";
            elementInfoDisplay.TabIndex = 1;
            // elementGroupDisplay
            elementGroupDisplay.Name = "elementGroupDisplay";
            elementGroupDisplay.TabIndex = 2;
            elementGroupDisplay.HoveredGroupChanged += elementGroupDisplay_HoveredGroupChanged;
            // animatedBohrDiagram
            animatedBohrDiagram.Name = "animatedBohrDiagram";
            animatedBohrDiagram.TabIndex = 3;
            // bottomGroupIndicator
            bottomGroupIndicator.Name = "bottomGroupIndicator";
            bottomGroupIndicator.TabIndex = 4;
            bottomGroupIndicator.HoveredGroupChanged += bottomGroupIndicator_HoveredGroupChanged;
            // MainForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(30, 30, 30);
            ClientSize = new Size(1100, 640);
            Controls.Add(bottomGroupIndicator);
            Controls.Add(animatedBohrDiagram);
            Controls.Add(elementGroupDisplay);
            Controls.Add(elementInfoDisplay);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            MinimumSize = new Size(400, 300);
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ElneNex";
            Resize += MainForm_Resize;
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
