/*
 * Window with the details of one element. The constructor builds the controls, appends the
 * element's values to the label prefixes set in InitializeComponent, draws the element's symbol
 * into the window icon, and puts a Bohr diagram from BohrModelGen in the picture box. The Lookup
 * button opens a menu of four items that share one handler, which opens the URL stored in the
 * clicked item's Tag. The diagram's context menu saves a larger rendering in a format the user
 * picks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ElneNex.Drawing;

namespace ElneNex.Forms
{
    public class ElementInfoForm : Form
    {
        private readonly Element element;
        private IContainer components;
        private Label labelAtomicNum;
        private Label labelAtomicMass;
        private Label labelDiscovered;
        private Label labelBoilingPoint;
        private Label labelMeltingPoint;
        private Label labelShells;
        private PictureBox pictureBoxDiagram;
        private Label labelGroup;
        private ContextMenuStrip contextMenuLookup;
        private ToolStripMenuItem menuItemGoogle;
        private ToolStripMenuItem menuItemWikipedia;
        private ToolStripMenuItem menuItemWebElements;
        private ToolStripMenuItem menuItemImageOf;
        private ContextMenuStrip contextMenuSave;
        private ToolStripMenuItem menuItemSaveAs;
        private Button buttonLookup;

        public ElementInfoForm(Element element)
        {
            // Must run first: SetText appends to label texts and sets the Tag of menu items that
            // this call creates.
            InitializeComponent();
            Text = element.Name;
            this.element = element;

            SetText();
            SetFormIcon();
            using (BohrModelGen gen = new BohrModelGen())
            {
                // The diagram is drawn once at the picture box's starting width; Zoom mode
                // rescales it when the form is resized.
                pictureBoxDiagram.Image = gen.DrawToBitmap(pictureBoxDiagram.Width, element);
            }
        }

        private void SetFormIcon()
        {
            // Draw the element's symbol to an Image.
            Image image = new Bitmap(48, 48);
            // The size-1 font is only a starting point; AutoSize returns a new font fitted to the
            // 48x48 bitmap, and both fonts are disposed below.
            Font font = new Font("Arial Black", 1, FontStyle.Regular);
            string text = element.Symbol;

            using (Graphics g = Graphics.FromImage(image))
            {
                SizeF size;
                Font newFont = font.AutoSize(text, image.Size, g, out size, .5f, StringFormatFlags.NoWrap);
                g.MakeHighQuality();
                float x = image.Width / 2f - size.Width / 2;
                float y = image.Height / 2f - size.Height / 2;
                g.DrawString(element.Symbol, newFont, Brushes.Black, x, y);
                newFont.Dispose();
            }
            font.Dispose();

            // Convert the image to an icon.
            Icon = Icon.FromHandle(((Bitmap)image).GetHicon());
            image.Dispose();
        }

        private void SetText()
        {
            // Convert group variable into more readable version
            labelGroup.Text += ElementGroupInfo.GetInfo(element.Group).Caption;
            labelAtomicNum.Text += element.AtomicNumber.ToString();
            labelAtomicMass.Text += element.AtomicMass.ToString();
            // 'k' is appended as a unit suffix, for example "Boiling Point: 373k".
            labelBoilingPoint.Text += element.BoilingPoint.ToString() + 'k';
            labelDiscovered.Text += element.YearDiscovered.ToString();
            labelMeltingPoint.Text += element.MeltingPoint.ToString() + 'k';
            labelShells.Text += element.GetShellsHorizontalString();
            // Each Tag holds a lookup URL built from the element name, which menuItemGoogle_Click
            // reads.
            menuItemWikipedia.Tag = "http://en.wikipedia.org/wiki/" + element.Name;

            menuItemGoogle.Tag = "http://www.google.ca/#hl=en&source=hp&biw=1680&bih=892&q=" + element.Name;
            menuItemWebElements.Tag = "http://www.webelements.com/" + element.Name;
            menuItemImageOf.Tag = "http://www.images-of-elements.com/" + element.Name + ".php";
        }

        private void menuItemSaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog d = new SaveFileDialog
            {
                Filter = "Bitmap|*.bmp|JPEG|*.jpg|PNG|*.png|GIF|*.gif",
                FileName = element.Name,
            })
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    BohrModelGen gen = new BohrModelGen();
                    Bitmap image = gen.DrawToBitmap(1000, element);
                    gen.Dispose();
                    ImageFormat format;
                    // FilterIndex counts from 1, in the order of the four filter pairs; any other
                    // value falls back to Bmp.
                    switch (d.FilterIndex)
                    {
                        case 1:
                            format = ImageFormat.Bmp;
                            break;
                        case 2:
                            format = ImageFormat.Jpeg;
                            break;
                        case 3:
                            format = ImageFormat.Png;
                            break;
                        case 4:
                            format = ImageFormat.Gif;
                            break;
                        default:
                            format = ImageFormat.Bmp;
                            break;
                    }
                    // A failed save is shown through ShowError instead of being thrown, and the
                    // bitmap is disposed either way.
                    try
                    {
                        image.Save(d.FileName, format);
                    }
                    catch (Exception ex)
                    {
                        ex.ShowError();
                    }
                    image.Dispose();
                }
            }
        }

        private void menuItemGoogle_Click(object sender, EventArgs e)
        {
            Program.Start(((ToolStripMenuItem)sender).Tag.ToString().ToLower());
        }

        private void buttonLookup_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the button's lower-left corner, after converting that
            // client point to screen coordinates.
            Point point = new Point(buttonLookup.Left, buttonLookup.Bottom);
            contextMenuLookup.Show(PointToScreen(point));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The labels stack 38 pixels apart down the left side, and the diagram is anchored to the
        /// right.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ElementInfoForm));
            labelAtomicNum = new Label();
            labelAtomicMass = new Label();
            labelDiscovered = new Label();
            labelBoilingPoint = new Label();
            labelMeltingPoint = new Label();
            labelShells = new Label();
            pictureBoxDiagram = new PictureBox();
            labelGroup = new Label();
            contextMenuLookup = new ContextMenuStrip(components);
            menuItemGoogle = new ToolStripMenuItem();
            menuItemWikipedia = new ToolStripMenuItem();
            menuItemWebElements = new ToolStripMenuItem();
            menuItemImageOf = new ToolStripMenuItem();
            contextMenuSave = new ContextMenuStrip(components);
            menuItemSaveAs = new ToolStripMenuItem();
            buttonLookup = new Button();
            ((ISupportInitialize)pictureBoxDiagram).BeginInit();
            contextMenuLookup.SuspendLayout();
            contextMenuSave.SuspendLayout();
            SuspendLayout();
            // labelAtomicNum
            labelAtomicNum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelAtomicNum.BackColor = Color.Transparent;
            labelAtomicNum.Font = new Font("Segoe UI", 14f);
            labelAtomicNum.ForeColor = Color.White;
            labelAtomicNum.Location = new Point(8, 47);
            labelAtomicNum.Name = "labelAtomicNum";
            labelAtomicNum.Size = new Size(440, 33);
            labelAtomicNum.TabIndex = 168;
            labelAtomicNum.Text = "Atomic Number: ";
            labelAtomicNum.TextAlign = ContentAlignment.MiddleLeft;
            // labelAtomicMass
            labelAtomicMass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelAtomicMass.BackColor = Color.Transparent;
            labelAtomicMass.Font = new Font("Segoe UI", 14f);
            labelAtomicMass.ForeColor = Color.White;
            labelAtomicMass.Location = new Point(8, 85);
            labelAtomicMass.Name = "labelAtomicMass";
            labelAtomicMass.Size = new Size(440, 33);
            labelAtomicMass.TabIndex = 169;
            labelAtomicMass.Text = "Atomic Mass: ";
            labelAtomicMass.TextAlign = ContentAlignment.MiddleLeft;
            // labelDiscovered
            labelDiscovered.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDiscovered.BackColor = Color.Transparent;
            labelDiscovered.Font = new Font("Segoe UI", 14f);
            labelDiscovered.ForeColor = Color.White;
            labelDiscovered.Location = new Point(8, 123);
            labelDiscovered.Name = "labelDiscovered";
            labelDiscovered.Size = new Size(440, 33);
            labelDiscovered.TabIndex = 170;
            labelDiscovered.Text = "Discovered: ";
            labelDiscovered.TextAlign = ContentAlignment.MiddleLeft;
            // labelBoilingPoint
            labelBoilingPoint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelBoilingPoint.BackColor = Color.Transparent;
            labelBoilingPoint.Font = new Font("Segoe UI", 14f);
            labelBoilingPoint.ForeColor = Color.White;
            labelBoilingPoint.Location = new Point(8, 161);
            labelBoilingPoint.Name = "labelBoilingPoint";
            labelBoilingPoint.Size = new Size(440, 33);
            labelBoilingPoint.TabIndex = 171;
            labelBoilingPoint.Text = "Boiling Point: ";
            labelBoilingPoint.TextAlign = ContentAlignment.MiddleLeft;
            // labelMeltingPoint
            labelMeltingPoint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelMeltingPoint.BackColor = Color.Transparent;
            labelMeltingPoint.Font = new Font("Segoe UI", 14f);
            labelMeltingPoint.ForeColor = Color.White;
            labelMeltingPoint.Location = new Point(8, 199);
            labelMeltingPoint.Name = "labelMeltingPoint";
            labelMeltingPoint.Size = new Size(440, 33);
            labelMeltingPoint.TabIndex = 172;
            labelMeltingPoint.Text = "Melting Point: ";
            labelMeltingPoint.TextAlign = ContentAlignment.MiddleLeft;
            // labelShells
            labelShells.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelShells.BackColor = Color.Transparent;
            labelShells.Font = new Font("Segoe UI", 14f);
            labelShells.ForeColor = Color.White;
            labelShells.Location = new Point(8, 237);
            labelShells.Name = "labelShells";
            labelShells.Size = new Size(440, 33);
            labelShells.TabIndex = 173;
            labelShells.Text = "Shells: ";
            labelShells.TextAlign = ContentAlignment.MiddleLeft;
            // pictureBoxDiagram
            pictureBoxDiagram.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBoxDiagram.ContextMenuStrip = contextMenuSave;
            pictureBoxDiagram.Location = new Point(454, 12);
            pictureBoxDiagram.Name = "pictureBoxDiagram";
            pictureBoxDiagram.Size = new Size(404, 390);
            pictureBoxDiagram.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxDiagram.TabIndex = 0;
            pictureBoxDiagram.TabStop = false;
            // labelGroup
            labelGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelGroup.BackColor = Color.Transparent;
            labelGroup.Font = new Font("Segoe UI", 14f);
            labelGroup.ForeColor = Color.White;
            labelGroup.Location = new Point(8, 9);
            labelGroup.Name = "labelGroup";
            labelGroup.Size = new Size(440, 33);
            labelGroup.TabIndex = 180;
            labelGroup.Text = "Group: ";
            labelGroup.TextAlign = ContentAlignment.MiddleLeft;
            // contextMenuLookup
            contextMenuLookup.Items.AddRange(new ToolStripItem[]
            {
                menuItemGoogle,
                menuItemWikipedia,
                menuItemWebElements,
                menuItemImageOf
            });
            contextMenuLookup.Name = "cmsLookup";
            contextMenuLookup.Size = new Size(168, 92);
            // menuItemGoogle
            menuItemGoogle.Name = "menuItemGoogle";
            menuItemGoogle.Size = new Size(167, 22);
            menuItemGoogle.Text = "Google";
            menuItemGoogle.Click += menuItemGoogle_Click;
            // menuItemWikipedia
            menuItemWikipedia.Name = "menuItemWikipedia";
            menuItemWikipedia.Size = new Size(167, 22);
            menuItemWikipedia.Text = "Wikipedia";
            menuItemWikipedia.Click += menuItemGoogle_Click;
            // menuItemWebElements
            menuItemWebElements.Name = "menuItemWebElements";
            menuItemWebElements.Size = new Size(167, 22);
            menuItemWebElements.Text = "Web Elements";
            menuItemWebElements.Click += menuItemGoogle_Click;
            // menuItemImageOf
            menuItemImageOf.Name = "menuItemImageOf";
            menuItemImageOf.Size = new Size(167, 22);
            menuItemImageOf.Text = "Image of Element";
            menuItemImageOf.Click += menuItemGoogle_Click;
            // contextMenuSave
            contextMenuSave.Items.AddRange(new ToolStripItem[]
            {
                menuItemSaveAs
            });
            contextMenuSave.Name = "cmsSave";
            contextMenuSave.Size = new Size(124, 26);
            // menuItemSaveAs
            menuItemSaveAs.Name = "menuItemSaveAs";
            menuItemSaveAs.Size = new Size(123, 22);
            menuItemSaveAs.Text = "Save As...";
            menuItemSaveAs.Click += menuItemSaveAs_Click;
            // buttonLookup
            buttonLookup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonLookup.BackColor = Color.White;
            buttonLookup.FlatAppearance.BorderSize = 0;
            buttonLookup.FlatStyle = FlatStyle.Flat;
            buttonLookup.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonLookup.ForeColor = Color.FromArgb(60, 60, 60);
            buttonLookup.Location = new Point(12, 365);
            buttonLookup.Name = "buttonLookup";
            buttonLookup.Size = new Size(149, 37);
            buttonLookup.TabIndex = 188;
            buttonLookup.Text = "Lookup ▽";
            buttonLookup.UseVisualStyleBackColor = false;
            buttonLookup.Click += buttonLookup_Click;
            // ElementInfoForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(30, 30, 30);
            ClientSize = new Size(870, 414);
            Controls.Add(buttonLookup);
            Controls.Add(pictureBoxDiagram);
            Controls.Add(labelGroup);
            Controls.Add(labelAtomicMass);
            Controls.Add(labelShells);
            Controls.Add(labelAtomicNum);
            Controls.Add(labelMeltingPoint);
            Controls.Add(labelBoilingPoint);
            Controls.Add(labelDiscovered);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "ElementInfoForm";
            StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)pictureBoxDiagram).EndInit();
            contextMenuLookup.ResumeLayout(false);
            contextMenuSave.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
